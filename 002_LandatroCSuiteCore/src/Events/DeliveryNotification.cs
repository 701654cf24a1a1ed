namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A message (EventId is its token) reached the device SenderDeviceId.
    /// </summary>
    public class DeliveryNotification : PushedEvent
    {
        public string SenderDeviceId { get; set; }
    }
}
