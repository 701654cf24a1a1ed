/*
 * Serves the friend list from an in-memory cache, filling it once from the sibling localstorage
 * actor. It also forwards received friends to local storage and asks the connection actor for
 * friends whenever a connection is established.
 */
using System.Collections.ObjectModel;
using Akka.Actor;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class FriendsActor : ReceiveActor
    {
        private string UserId;
        private string AccountId;
        private string DeviceId;

        private ObservableCollection<Friend> myFriends = new ObservableCollection<Friend>();

        public FriendsActor()
        {
            Ready();
        }

        private void Ready()
        {
            ReceiveAsync<FetchFriends>(async message =>
            {
                // A populated cache answers at once, and ReceivedFriends does not change it.
                if (myFriends != null && myFriends.Count != 0)
                {
                    Context.Sender.Tell(new FriendsList(myFriends));
                }
                else
                {
                    // The sender is captured before the await so the reply reaches the original
                    // requester once local storage answers.
                    var sender = Context.Sender;
                    var friends = (FriendsList)await Context.ActorSelection("../localstorage").Ask(FetchFriends.Instance);
                    myFriends = friends.Items;
                    sender.Tell(new FriendsList(myFriends));
                }
            });

            Receive<ReceivedFriends>(message =>
            {
                Context.ActorSelection("../localstorage").Tell(message);
            });

            Receive<Connected>(message =>
            {
                Context.ActorSelection("../connection").Tell(FetchFriends.Instance);
            });
        }
    }
}
