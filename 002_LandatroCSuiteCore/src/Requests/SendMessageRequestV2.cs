namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// A chat message from SenderDeviceId to one device of ReceiverUserId, or to the group GroupId; CreatedAt in UTC ticks.
    /// </summary>
    public class SendMessageRequestV2 : BaseRequest
    {
        public string MessageToken { get; set; }
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public string ReceiverUserId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public string GroupId { get; set; }
        public string Message { get; set; }
        public MessageType MessageType { get; set; }
        public int EvaporateTime { get; set; }
        public long CreatedAt { get; set; }
        public string TrackId { get; set; }
        public bool IsReplyMsg { get; set; }
        public string ReplyMessageToken { get; set; }
    }
}
