/*
 * Carries one Akka.NET actor reference, exposed as a Subscriber property that is read-only after
 * construction.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnSubscribeToMessageStatusInfo
    {
        public IActorRef Subscriber { get; }

        public UnSubscribeToMessageStatusInfo(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
