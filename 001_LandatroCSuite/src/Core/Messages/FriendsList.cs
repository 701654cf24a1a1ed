/*
 * Wraps an observable collection of Friend items in a message object, storing the given collection
 * in Items.
 */
using Landatro.CSuite.SharedClient.Models;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.Core.Messages
{
    public class FriendsList
    {
        public ObservableCollection<Friend> Items { get; private set; }
        public FriendsList(ObservableCollection<Friend> friendsList)
        {
            Items = friendsList;
        }
    }
}
