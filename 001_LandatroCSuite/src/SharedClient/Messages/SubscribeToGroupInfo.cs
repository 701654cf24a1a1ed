/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToGroupInfo
    {
        public IActorRef Subscriber { get; }

        public SubscribeToGroupInfo(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
