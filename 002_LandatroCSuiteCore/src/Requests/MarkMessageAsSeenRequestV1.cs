namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Tells ReceiverUserId that these messages were seen; SeenAt in UTC ticks.
    /// </summary>
    public class MarkMessageAsSeenRequestV1 : BaseRequest
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public string ReceiverUserId { get; set; }
        public string[] MessageAsSeenTokens { get; set; }
        public long SeenAt { get; set; }
    }
}
