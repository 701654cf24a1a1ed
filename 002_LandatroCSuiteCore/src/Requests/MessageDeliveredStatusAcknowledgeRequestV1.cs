namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms the delivery notices for these messages were received.
    /// </summary>
    public class MessageDeliveredStatusAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderDeviceId { get; set; }
        public string[] MessageTokens { get; set; }
    }
}
