/*
 * Describes the end of a call session: the device id, the CallActionType, the disconnect reason, a
 * display name and the associated JingleMessage. All are read-only to other classes.
 */
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class VoiceCallSessionTerminate
    {
        public string UserDeviceId { get; private set; }
        public CallActionType JingleActionType { get; private set; }
        public CallDisconnectedReason ReasonForDisconnectcall { get; private set; }
        public string DisplayName { get; private set; }

        public JingleMessage JingleMessage { get; private set; }
        /// <summary>
        /// Each argument lands in its matching property, although the assignments run in a
        /// different order from the parameters.
        /// </summary>
        public VoiceCallSessionTerminate(string userDeviceId, CallActionType jingleActionType, CallDisconnectedReason reasonForDisconnectcall,string displayName,
            JingleMessage jingleMessage)
        {
            JingleActionType = jingleActionType;
            ReasonForDisconnectcall = reasonForDisconnectcall;
            UserDeviceId = userDeviceId;
            JingleMessage = jingleMessage;
            DisplayName = displayName;
        }
    }
}
