namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// SenderUserId started or stopped typing, to one user or in the group GroupId.
    /// </summary>
    public class IsTypingNotification : PushedEvent
    {
        public string SenderUserId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public string GroupId { get; set; }
        public bool IsTyping { get; set; }
    }
}
