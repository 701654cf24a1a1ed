/*
 * Construction spawns a FriendEditViewActor that holds a reference back to this view model, runs
 * on the synchronized dispatcher, and is told LoadStateData right away. The view model has no
 * fields or commands of its own.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using static Akka.Actor.ActorRefs;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class FriendEditViewModel : BaseViewModel
    {
        public FriendEditViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new FriendEditViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(FriendEditViewActorCommands.LoadStateData);
        }
    }
}
