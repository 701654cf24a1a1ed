/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnsubscribeToShredMessage
    {
        public IActorRef Subscriber { get; }

        public UnsubscribeToShredMessage(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
