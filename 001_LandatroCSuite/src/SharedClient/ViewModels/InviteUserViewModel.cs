/*
 * Starts an invite-user actor bound to this view model on the synchronized dispatcher and
 * immediately tells it to load its state.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class InviteUserViewModel : BaseViewModel
    {
        public InviteUserViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new InviteUserViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(InviteUserViewActorCommands.LoadStateData);
        }    }
}
