using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System.IO;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    //Handles ViewModel operations for NotificationsForMessagesViewModel 
    public class NotificationsForMessagesViewModel : BaseViewModel
    {
        //Constructor
        public NotificationsForMessagesViewModel()
        {
            // Runs the actor on the synchronized dispatcher so its updates to this view model
            // happen on the UI context. Assign it before telling it to load state.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new NotificationsForMessagesViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(NotificationsForMessagesViewActorCommands.LoadStateData);
        }
        
    }
}
