namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A device's request about a device, such as removing ReceiverDeviceId.
    /// </summary>
    public class ClientEvent
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public ClientEventType Type { get; set; }
    }
}
