/*
 * Subscribe and unsubscribe requests for recent activity, each carrying only the IActorRef of the
 * listening actor, fixed at construction.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToRecents
    {
        public IActorRef Subscriber { get; }
        public SubscribeToRecents(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class UnsubscribeFromRecents
    {
        public IActorRef Subscriber { get; }
        public UnsubscribeFromRecents(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }

}
