/*
 * Reports a call log change with a user name, a call sid and a VoiceCallType, all set once by the
 * constructor.
 */
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class VoiceCallLogUpdated
    {
        public string UserName { get; private set; }
        public string Sid { get; private set; }
        public VoiceCallType VoiceCallType { get; private set; }
        public VoiceCallLogUpdated(string userName,string sid, VoiceCallType voiceCallType)
        {
            UserName = userName;
            Sid = sid;
            VoiceCallType = voiceCallType;
        }
    }
}
