using System;
using Landatro.CSuite.Core.Enums;

namespace Landatro.CSuite.Core.Entities
{
    /// <summary>
    /// One voice call record; both call kinds are kept as int fields behind enum-typed wrapper
    /// properties.
    /// </summary>
    public class VoiceCallLogV1
    {
        /// <summary>
        /// Id of Sender user which who has initiated the voice call
        /// </summary>
        public String SenderId { get; set; }

        /// <summary>
        /// Array of User Ids to whom voice call is required to be established
        /// </summary>
        public String[] RecipentId { get; }

        /// <summary>
        /// Name of the Sender User or Group name
        /// </summary>
        public string DisplayName { get; set; }

        public String VoiceCallSid { get; set; }

        public String ConferenceNumber { get; set; }

        public bool IsCallActive { get; set; }

        /// <summary>
        /// Call is group call or not
        /// </summary>
        public Boolean IsGroupCall { get; set; }

        /// <summary>
        /// Raw stored value of CallType; the wrapper below casts without range checks, so any int
        /// round-trips unchanged.
        /// </summary>
        public int _callType { get; set; }
        /// <summary>
        /// Category of the Call
        /// </summary>
        public CallType CallType
        {
            // An int outside the defined CallType values casts to an unnamed enum value rather
            // than throwing.
            get { return (CallType)this._callType; }
            set { this._callType = (int)value; }
        }

        /// <summary>
        /// Raw stored value of VoiceCallType, converted by plain casts in both directions just like
        /// _callType.
        /// </summary>
        public int _voiceCallType { get; set; }
        /// <summary>
        /// Type of calls voice calls
        /// </summary>
        public VoiceCallType VoiceCallType
        {
            get { return (VoiceCallType)this._voiceCallType; }
            set { this._voiceCallType = (int)value; }
        }

        /// <summary>
        /// rating of the voice call
        /// </summary>
        public float CallRating { get; set; }

        /// <summary>
        /// Call Start time
        /// </summary>
        public long CallStartTime { get; set; }

        /// <summary>
        /// Call End time
        /// </summary>
        public long CallEndTime { get; set; }

        /// <summary>
        /// Call Create time
        /// </summary>
        public long CallCreatedTime { get; set; }
    }
}
