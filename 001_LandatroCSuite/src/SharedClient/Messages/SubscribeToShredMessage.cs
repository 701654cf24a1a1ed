/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToShredMessage
    {
        public IActorRef Subscriber { get; }

        public SubscribeToShredMessage(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
