/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToConnection
    {
        public IActorRef Subscriber { get; }

        public SubscribeToConnection(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
