/*
 * Starts a call-history view actor bound to this view model on the synchronized dispatcher, then
 * tells it to load its state data.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class CallHistoryViewModel : BaseViewModel
    {
        public CallHistoryViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new CallHistoryViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(CallHistoryViewActorCommands.LoadStateData);
        }
    }
}
