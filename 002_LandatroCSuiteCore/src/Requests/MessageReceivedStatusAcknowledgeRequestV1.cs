namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Tells the sender devices that these messages arrived; ReceivedAt in UTC ticks.
    /// </summary>
    public class MessageReceivedStatusAcknowledgeRequestV1 : BaseRequest
    {
        public string SenderDeviceId { get; set; }
        public string[] MessagesTokens { get; set; }
        public long ReceivedAt { get; set; }
    }
}
