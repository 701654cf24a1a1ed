namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// SenderUserId started or stopped typing to ReceiverUserId or in GroupId.
    /// </summary>
    public class SendIsTypingRequest : BaseRequest
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public string ReceiverUserId { get; set; }
        public string GroupId { get; set; }
        public bool IsTyping { get; set; }
    }
}
