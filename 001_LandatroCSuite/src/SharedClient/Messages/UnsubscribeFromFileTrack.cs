/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnsubscribeFromFileTrack
    {
        public IActorRef Subscriber { get; }

        public UnsubscribeFromFileTrack(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
