namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms these group change events were received.
    /// </summary>
    public class GroupChangedAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderDeviceId { get; set; }
        public string[] EventId { get; set; }
    }
}
