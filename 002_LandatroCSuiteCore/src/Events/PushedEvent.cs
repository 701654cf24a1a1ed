namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// Base of everything the chat server pushes to a device; the device acknowledges an event by its
    /// EventId (for messages, the message token). CreatedAt is in UTC ticks.
    /// </summary>
    public class PushedEvent
    {
        public string EventId { get; set; }
        public long CreatedAt { get; set; }
    }
}
