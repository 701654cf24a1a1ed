namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A tracked file or call event; Data is the FileTrackInfo as JSON.
    /// </summary>
    public class MessageTrackEvent : PushedEvent
    {
        public TrackEventType EventType { get; set; }
        public string Data { get; set; }
    }
}
