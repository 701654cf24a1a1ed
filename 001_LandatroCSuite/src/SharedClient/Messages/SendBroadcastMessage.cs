/*
 * Pairs a Message with a broadcast id in public fields that remain reassignable after
 * construction.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendBroadcastMessage
    {
        public Message message;
        public string broadcastId;

        public SendBroadcastMessage(Message _message, string _broadcastId)
        {
            message = _message;
            broadcastId = _broadcastId;
        }
    }
}
