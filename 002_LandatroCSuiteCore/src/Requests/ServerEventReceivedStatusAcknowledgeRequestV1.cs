/*
 * Acknowledges that one device received the server events named in EventIds; unlike the tracking
 * acknowledgement, it carries no user id.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms these server events were received.
    /// </summary>
    public class ServerEventReceivedStatusAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderDeviceId { get; set; }
        public string[] EventIds { get; set; }

        public ServerEventReceivedStatusAcknowledgeRequestV1(string senderDeviceId, string[] eventIds)
        {
            SenderDeviceId = senderDeviceId;
            EventIds = eventIds;
        }
    }
}
