namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A message (EventId is its token) was seen on the device SenderDeviceId.
    /// </summary>
    public class SeenNotification : PushedEvent
    {
        public string SenderDeviceId { get; set; }
    }
}
