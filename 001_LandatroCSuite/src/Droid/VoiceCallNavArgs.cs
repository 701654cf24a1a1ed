using System.Collections.Generic;
using Landatro.CSuite.Core;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The call a notification stands for, sent as JSON in the dashboard's "VoiceCallArgs" extra
    /// so a tap on it reopens the call screen.
    /// </summary>
    public class VoiceCallNavArgs
    {
        public string Initiator { get; set; }
        public string DisplayName { get; set; }
        public List<string> RecipientIds { get; set; }
        public VoiceCallType CallType { get; set; }
        public string Sid { get; set; }
        public string AccountId { get; set; }
    }
}
