/*
 * Bundles a Jingle call message with the caller's user name and display name for a missed-call
 * notice. The values are set once and are not checked.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Shows a missed-call notification for the caller (UserName, DisplayName).
    /// </summary>
    public class ShowMissedCallNotification
    {
        public JingleMessage JingleMessage { get; private set; }

        public string UserName { get; private set; }

        public string DisplayName { get; private set; }

        public ShowMissedCallNotification(JingleMessage jingleMessage, string userName, string displayName)
        {
            JingleMessage = jingleMessage;
            UserName = userName;
            DisplayName = displayName;
        }
    }
}
