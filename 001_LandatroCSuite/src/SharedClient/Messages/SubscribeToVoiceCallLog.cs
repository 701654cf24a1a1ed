/*
 * Carries one Akka.NET actor reference, exposed as a read-only Subscriber property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToVoiceCallLog
    {
        public IActorRef Subscriber { get; }

        public SubscribeToVoiceCallLog(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
