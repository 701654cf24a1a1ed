/*
 * Reports whether a sender is typing to a receiving user, with a group id. All four values are set
 * once by the constructor. Unlike UpdateTypingMessage, it names the receiving user rather than a
 * receiving device.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendIsTypingMessage
    {
        public string SenderUserId { get; private set; }
        public string ReceiverUserId { get; private set; }
        public string GroupId { get; private set; }
        public bool IsTyping { get; private set; }

        public SendIsTypingMessage(string senderUserid, string receiverUserid, string groupId, bool isTyping)
        {
            SenderUserId = senderUserid;
            ReceiverUserId = receiverUserid;
            GroupId = groupId;
            IsTyping = isTyping;
        }
    }
}
