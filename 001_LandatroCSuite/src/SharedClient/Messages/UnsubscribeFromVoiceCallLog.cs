/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnsubscribeFromVoiceCallLog
    {
        public IActorRef Subscriber { get; }

        public UnsubscribeFromVoiceCallLog(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
