namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms the seen notices for these messages were received.
    /// </summary>
    public class MessageSeenStatusAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderDeviceId { get; set; }
        public string[] MessageTokens { get; set; }
    }
}
