/*
 * Only starts a NotificationEventActor bound to this instance on the synchronized dispatcher and
 * tells it to load state; it declares no bindable properties.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class NotificationEvent : BaseViewModel
    {
        public NotificationEvent()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new NotificationEventActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(NotificationEventActorCommands.LoadStateData);
        }
    }
}
