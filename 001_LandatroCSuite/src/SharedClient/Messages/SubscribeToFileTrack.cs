/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToFileTrack
    {
        public IActorRef Subscriber { get; }

        public SubscribeToFileTrack(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
