/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnsubscribeFromGroupInfo
    {
        public IActorRef Subscriber { get; }

        public UnsubscribeFromGroupInfo(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
