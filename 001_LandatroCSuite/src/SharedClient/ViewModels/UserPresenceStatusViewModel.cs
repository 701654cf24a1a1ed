/*
 * Creates its view actor on the synchronized dispatcher and asks it to load state at once. The
 * actor keeps a reference to this view model.
 */
namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Akka.Actor;
    using Landatro.CSuite.SharedClient.UIViewActors;

    public class UserPresenceStatusViewModel : BaseViewModel
    {
        public UserPresenceStatusViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props
                  .Create(() => new UserPresenceStatusViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            Actor.Tell(UserPresenceStatusViewActorCommands.LoadStateData);
        }
    }
}
