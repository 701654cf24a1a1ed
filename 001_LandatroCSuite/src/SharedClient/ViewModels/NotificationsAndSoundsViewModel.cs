using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System.IO;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    //Handles ViewModel operations for NotificationsAndSoundsViewModel 
    public class NotificationsAndSoundsViewModel : BaseViewModel
    {

        //Constructor
        public NotificationsAndSoundsViewModel()
		{
            // The actor is created with this view model and runs on the synchronized dispatcher,
            // so its messages are handled on the UI synchronization context. It must exist before
            // LoadStateData is sent below.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new NotificationsAndSoundsViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(NotificationsAndSoundsViewActorCommands.LoadStateData);
        }

    }
}
