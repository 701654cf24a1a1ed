/*
 * Bundles a Jingle call message with the name, receiver and sid to show on the incoming-call
 * screen. The values are set once and are not checked.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Shows the system incoming-call screen for a Jingle call.
    /// </summary>
    public class ShowCallKitCall
    {
        public JingleMessage JingleMessage { get; private set; }

        public string DisplayName { get; private set; }

        public string ReceiverId { get; private set; }

        /// <summary>
        /// The call sid, the same key that VoiceCallLog uses for call history.
        /// </summary>
        public string Sid { get; private set; }

        public ShowCallKitCall(JingleMessage jingleMessage, string displayName, string receiverId, string sid)
        {
            JingleMessage = jingleMessage;
            DisplayName = displayName;
            ReceiverId = receiverId;
            Sid = sid;
        }
    }
}
