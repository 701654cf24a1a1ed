/*
 * Wraps an ObservableCollection of Models.Message, keeping the caller's collection so its handlers
 * still see changes.
 */
using Landatro.CSuite.SharedClient.Models;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class MessagesList
    {
        public ObservableCollection<Models.Message> Messages { get; private set; }

        public MessagesList(ObservableCollection<Models.Message> messagesList)
        {
            Messages = messagesList;
        }
    }
}
