/*
 * Starts a conference-call view actor bound to this view model on the synchronized dispatcher,
 * then tells it to load its state data.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class ConferenceCallViewModel : BaseViewModel
    {
        public ConferenceCallViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new ConferenceCallViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(ConferenceCallViewActorCommands.LoadStateData);
        }
    }
}
