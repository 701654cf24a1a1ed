/*
 * Reports a sender's typing state in a group to a receiving device. All four values are fixed by
 * the constructor, and it names a receiving device rather than a receiving user.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class UpdateTypingMessage
    {

        public string SenderUserId { get; private set; }

        public bool IsTyping { get; private set; }

        public string GroupId { get; private set; }

        public string ReceiverDeviceId { get; private set; }

        public UpdateTypingMessage(string senderUserId, bool isTyping, string groupId,string receiverDeviceId)
        {
            SenderUserId = senderUserId;
            IsTyping = isTyping;
            GroupId = groupId;
            ReceiverDeviceId = receiverDeviceId;
        }
    }
}
