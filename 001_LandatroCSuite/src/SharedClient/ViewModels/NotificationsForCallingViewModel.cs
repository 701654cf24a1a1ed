using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System.IO;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    //Handles ViewModel operations for NotificationsForCallingViewModel 
    public class NotificationsForCallingViewModel : BaseViewModel
    {
        //Constructor
        public NotificationsForCallingViewModel()
        {
            // The actor gets this view model and runs on the synchronized dispatcher, handling
            // messages on the UI context. It has to be assigned before the LoadStateData message
            // that follows.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new NotificationsForCallingViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(NotificationsForCallingViewActorCommands.LoadStateData);
        }
    }
}
