/*
 * Carries an Akka.NET actor reference and a friend id string, both read-only after construction.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToLiveEvent
    {
        public IActorRef Subscriber { get; }

        public string Friend { get; }

        public SubscribeToLiveEvent(IActorRef subscriber, string friend)
        {
            Subscriber = subscriber;
            Friend = friend;
        }
    }
}
