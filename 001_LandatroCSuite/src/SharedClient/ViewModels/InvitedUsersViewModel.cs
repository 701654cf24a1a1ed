/*
 * Starts an invited-users actor bound to this view model on the synchronized dispatcher and
 * immediately tells it to load its state.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class InvitedUsersViewModel : BaseViewModel
    {
        public InvitedUsersViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new InvitedUsersViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(InvitedUsersViewActorCommands.LoadStateData);
        }    }
}
