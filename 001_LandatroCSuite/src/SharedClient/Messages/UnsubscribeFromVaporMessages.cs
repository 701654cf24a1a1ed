/*
 * Carries the Akka actor reference whose vapor message subscription should end.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnsubscribeFromVaporMessages
    {
        public Akka.Actor.IActorRef Subscriber { get; }

        public UnsubscribeFromVaporMessages(Akka.Actor.IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
