/*
 * Carries an Akka.NET actor reference and a friend id string, both read-only once construction is
 * done.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnsubscribeFromLiveEvent
    {
        public IActorRef Subscriber { get; }

        public string Friend { get; }

        public UnsubscribeFromLiveEvent(IActorRef subscriber, string friend)
        {
            Subscriber = subscriber;
            Friend = friend;
        }
    }
}
