namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;
    using Landatro.CSuite.Core.Entities;

    /// <summary>
    /// Deletes messages of a conversation on every device. Sent out it becomes a client event for
    /// the friend; received (EventId set) it is acknowledged to the server.
    /// </summary>
    public class DeleteMessageForAll
    {
        public List<MessageTrackInfo> Messagetarackdata { get; private set; }

        public string ConversationFriendId { get; private set; }

        public string EventId { get; private set; }

        public DeleteMessageForAll(List<MessageTrackInfo> messagetarackdata, string conversationFriendId, string eventId)
        {
            Messagetarackdata = messagetarackdata;
            ConversationFriendId = conversationFriendId;
            EventId = eventId;
        }
    }
}
