using Landatro.CSuite.Core.Events;

namespace ESS.ServerClient.Core.Events
{
    /// <summary>
    /// Events of one kind that were queued while the device was offline, sent together.
    /// </summary>
    public class OfflineMissedEventV1 : PushedEvent
    {
        public MissedEventType Type { get; set; }
        public PushedEvent[] OfflineMissedMessages { get; set; }
    }
}
