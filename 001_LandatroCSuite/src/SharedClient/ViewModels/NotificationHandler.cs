/*
 * Only starts a NotificationHandlerActor bound to this instance on the synchronized dispatcher and
 * tells it to load state; it declares no bindable properties.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class NotificationHandler : BaseViewModel
    {
        public NotificationHandler()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new NotificationHandlerActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(NotificationHandlerActorCommands.LoadStateData);
        }    }
}
