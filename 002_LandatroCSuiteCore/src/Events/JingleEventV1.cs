/*
 * Carries one call-signalling event as plain settable values, with nothing checked.
 */
namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// Call signalling relayed from SenderDeviceId; CallCreatedTime is in UTC ticks.
    /// </summary>
    public class JingleEventV1 : PushedEvent
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public string Initiator { get; set; }
        /// <summary>
        /// An array, so one event can address several receivers.
        /// </summary>
        public string[] RecipientId { get; set; }
        public CallActionType Action { get; set; }
        public CallType CallType { get; set; }
        public VoiceCallType VoiceCallType { get; set; }
        public string Displayname { get; set; }
        public string VoiceCallSid { get; set; }
        public string ConferenceRoomNo { get; set; }
        public string ConferenceCallName { get; set; }
        public string ConferenceCallId { get; set; }
        public bool IsCallActive { get; set; }
        public bool IsGroupCall { get; set; }
        /// <summary>
        /// Stored as a long number of ticks rather than a date, so it stays 0 when never set.
        /// </summary>
        public long CallCreatedTime { get; set; }
        /// <summary>
        /// Why the call ended, read together with Action.
        /// </summary>
        public CallDisconnectedReason ReasonForCallDisconnection { get; set; }
    }
}
