namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Confirms this account's own messages synced from its other devices were received.
    /// </summary>
    public class MyMessageSyncAcknowledgementV1 : BaseRequest
    {
        public string SenderDeviceId { get; set; }
        public string[] MessageTokens { get; set; }
    }
}
