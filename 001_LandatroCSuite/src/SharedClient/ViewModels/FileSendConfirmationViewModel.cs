/*
 * Creates a FileSendConfirmationViewActor on the synchronized dispatcher and tells it to load
 * state; this class adds no bindable state or commands of its own.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class FileSendConfirmationViewModel : BaseViewModel
    {
        public FileSendConfirmationViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(
                Props
                    .Create(() => new FileSendConfirmationViewActor(this))
                    .WithDispatcher("akka.actor.synchronized-dispatcher"));

            Actor.Tell(FileSendConfirmationViewActorCommands.LoadStateData);
        }
    }
}
