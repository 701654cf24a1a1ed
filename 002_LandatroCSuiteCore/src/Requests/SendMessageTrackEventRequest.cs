using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// A tracking event of kind EventType sent by the device; Data is its JSON payload (a
    /// FileTrackInfo for FileTrack). Answered by SendMessageTrackEventResponse.
    /// </summary>
    public class SendMessageTrackEventRequest : BaseRequest
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public TrackEventType EventType { get; set; }
        public string Data { get; set; }
    }
}
