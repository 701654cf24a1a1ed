/*
 * Carries the Akka actor reference to add as a vapor message subscriber.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToVaporMessages
    {
        public Akka.Actor.IActorRef Subscriber { get; }

        public SubscribeToVaporMessages(Akka.Actor.IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }

   
}
