/*
 * Carries an Akka.NET actor reference and a friend id string, both read-only once construction is
 * done.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToTypingEvent
    {
        public IActorRef Subscriber { get; }
        public string Friend { get; }

        public SubscribeToTypingEvent(IActorRef subscriber, string friend)
        {
            Subscriber = subscriber;
            Friend = friend;
        }
    }
}
