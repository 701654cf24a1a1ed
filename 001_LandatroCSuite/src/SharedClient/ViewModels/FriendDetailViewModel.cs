/*
 * Creating this view model spawns a FriendDetailViewActor on the synchronized dispatcher, bound to
 * it, and at once tells it LoadStateData. No state or commands live here.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
        public class FriendDetailViewModel : BaseViewModel
    {
        public FriendDetailViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new FriendDetailViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(FriendDetailViewActorCommands.LoadStateData);
        }
    }
}
