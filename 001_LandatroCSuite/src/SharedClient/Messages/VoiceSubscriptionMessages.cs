/*
 * Subscribe and unsubscribe requests carrying the listening actor for call events, plus
 * AddRecipents, which names a call by its voice sid and one recipient to add to it.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToCalls
    {
        public IActorRef Subscriber { get; }
        public SubscribeToCalls(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class UnsubscribeFromCalls
    {
        public IActorRef Subscriber { get; }
        public UnsubscribeFromCalls(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class AddRecipents
    {
        public string VoiceCallSid { get; private set; }
        public string Receipent { get; private set; }
        /// <summary>
        /// Takes one recipient per message; for example, adding two people needs two messages.
        /// </summary>
        public AddRecipents(string voiceCallSid,string receipent)
        {
            VoiceCallSid = voiceCallSid;
            Receipent = receipent;
        }
    }
}
