/*
 * Record of one voice call: who started it, the display name, call and conference ids, whether it
 * is active or a group call, the rating, and the start, end and creation times.
 */
using Landatro.CSuite.Core.Enums;
using System.Collections.Generic;

namespace Landatro.CSuite.Core.Entities
{
    public class VoiceCallLog
    {

        public string SenderId { get; set; }

        public IList<string> RecipentId { get; }

        public string DisplayName { get; set; }

        public string VoiceCallSid { get; set; }

        public string ConferenceNumber { get; set; }

        public bool IsCallActive { get; set; }

        public bool IsGroupCall { get; set; }

        /// <summary>
        /// Stores the call category as a plain int. The CallType property casts to and from it, so
        /// setting CallType.Video stores 14, and any stored int is read back without a range check.
        /// </summary>
        public int _callType { get; set; }

        public CallType CallType
        {
            get { return (CallType)this._callType; }
            set { this._callType = (int)value; }
        }

        /// <summary>
        /// Uses the same int backing for VoiceCallType, so Conference and its alias GroupCall both
        /// store 1.
        /// </summary>
        public int _voiceCallType { get; set; }

        public VoiceCallType VoiceCallType
        {
            get { return (VoiceCallType)this._voiceCallType; }
            set { this._voiceCallType = (int)value; }
        }

        public float CallRating { get; set; }

        public long CallStartTime { get; set; }

        public long CallEndTime { get; set; }

        public long CallCreatedTime { get; set; }
    }
}
