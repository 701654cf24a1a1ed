/*
 * Acknowledges receipt of the message tracking events listed in EventIds, for the sending user and
 * device it names.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms these tracking events were received.
    /// </summary>
    public class MessageTrackingEventReceivedAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public string[] EventIds { get; set; }

        /// <summary>
        /// This is the only constructor, so every instance starts with sender and ids set; the
        /// array is kept by reference, not copied.
        /// </summary>
        public MessageTrackingEventReceivedAcknowledgeRequestV1(string senderUserId, string senderDeviceId, string[] eventIds)
        {
            SenderUserId = senderUserId;
            SenderDeviceId = senderDeviceId;
            EventIds = eventIds;
        }
    }
}
