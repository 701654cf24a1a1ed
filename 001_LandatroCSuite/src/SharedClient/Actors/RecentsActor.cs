/*
 * Forwards requests for the recent-activity list to the sibling local storage actor under the same
 * parent, and accepts the connection notice without acting on it. It keeps the account id it was
 * created with.
 */
using Akka.Actor;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Serilog;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class RecentsActor : ReceiveActor
    {
        IActorRef localStorageActor;
        string accountID;
        ObservableCollection<RecentActivity> myRecentItems = new ObservableCollection<RecentActivity>();
        public RecentsActor(string AccountId)
        {
            accountID = AccountId;
            Ready();
        }

        private void Ready()
        {
            Receive<Connected>(message =>
            {
            });

            Receive<RecentActivityList>(message =>
              {
                  Context.ActorSelection("../localstorage").Tell(message);
              });
        }
    }
}
