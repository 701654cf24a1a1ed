/*
 * Lists the admin events one device has received, so they can be confirmed together.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms these admin events were received.
    /// </summary>
    public class AdminEventReceivedStatusAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        /// <summary>
        /// The array is stored as given, not copied, so later changes to the caller's array show
        /// here.
        /// </summary>
        public string[] EventIds { get; set; }

        public AdminEventReceivedStatusAcknowledgeRequestV1(string senderUserId, string senderDeviceId, string[] eventIds)
        {
            SenderUserId = senderUserId;
            SenderDeviceId = senderDeviceId;
            EventIds = eventIds;
        }
    }
}
