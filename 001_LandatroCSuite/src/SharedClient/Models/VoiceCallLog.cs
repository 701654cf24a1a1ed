/*
 * One row of call history stored with Realm. The call sid is the key, so one call maps to one row.
 * The two enum values are stored as ints, and typed properties convert to and from those ints.
 */
using System;
using System.Collections.Generic;
using Realms;
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// One call in the call history, keyed by the call's sid.
    /// </summary>
    public class VoiceCallLog : RealmObject
    {
        /// <summary>
        /// The sid is the primary key, so each call has at most one stored log.
        /// </summary>
        [PrimaryKey]
        public string VoiceCallSid { get; set; }

        /// <summary>
        /// Indexed so that looking up calls by sender does not scan every row.
        /// </summary>
        [Indexed]
        public string SenderId { get; set; }

        public string ReciverId { get; set; }

        public string DisplayName { get; set; }

        public string ConferenceNumber { get; set; }

        public bool IsCallActive { get; set; }

        public bool IsGroupCall { get; set; }

        /// <summary>
        /// The stored form of CallType. Casting an int to an enum never fails, so an unknown stored
        /// number comes back as an unnamed CallType value.
        /// </summary>
        public int _callType { get; set; }

        public CallType CallType
        {
            get => (CallType)_callType;
            set => _callType = (int)value;
        }

        /// <summary>
        /// The stored form of VoiceCallType, with the same cast rule as _callType.
        /// </summary>
        public int _voiceCallType { get; set; }

        public VoiceCallType VoiceCallType
        {
            get => (VoiceCallType)_voiceCallType;
            set => _voiceCallType = (int)value;
        }

        public float CallRating { get; set; }

        public decimal VoiceCallRating { get; set; }

        public int Count { get; set; }

        public bool? IsDirty { get; set; }

        public DateTimeOffset CallStartTime { get; set; }

        public DateTimeOffset CallEndTime { get; set; }

        public DateTimeOffset CallCreatedTime { get; set; }

        /// <summary>
        /// The other parties of the call.
        /// </summary>
        public IList<Recipent> RecipentIds { get; set; } = new List<Recipent>();
    }
}
