/*
 * Lists the contact-page events one device has received. Unlike the admin acknowledgement, it
 * names no user, only the device.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms these contact pages were received.
    /// </summary>
    public class IncomingFriendsPageReceivedAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderDeviceId { get; set; }
        public string[] EventIds { get; set; }

        /// <summary>
        /// The array is kept by reference, not copied.
        /// </summary>
        public IncomingFriendsPageReceivedAcknowledgeRequestV1(string senderDeviceId, string[] eventIds)
        {
            SenderDeviceId = senderDeviceId;
            EventIds = eventIds;
        }
    }
}
