using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A chat message for ReceiverDeviceId; Text is the encrypted body, EvaporateTime in seconds.
    /// </summary>
    public class IncomingMessageV1 : PushedEvent
    {
        public string FromUserId { get; set; }
        public string FromDeviceId { get; set; }
        public string ToUserId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public string GroupId { get; set; }
        public string Text { get; set; }
        public MessageType MessageType { get; set; }
        public int EvaporateTime { get; set; }
        public string TrackId { get; set; }
        public bool IsReplyMsg { get; set; }
        public string ReplyMessageToken { get; set; }
    }
}
