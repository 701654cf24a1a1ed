/*
 * Asks about last-seen state between a sender user and a receiver user, tagged with a
 * ClientEventType. All three values are set once by the constructor.
 */
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendLastSeenRequest
    {
        public string SenderUserId { get; private set; }
        public string ReceiverUserId { get; private set; }
        public ClientEventType Type { get; private set; }

        public SendLastSeenRequest(string senderUserId, string reciverUserId, ClientEventType type)
        {
            SenderUserId = senderUserId;
            ReceiverUserId = reciverUserId;
            Type = type;
        }
    }
}
