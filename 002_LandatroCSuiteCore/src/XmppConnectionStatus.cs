/*
 * XMPP connection state, numbered 0 to 4, with Failed as the default.
 */
namespace Landatro.CSuite.Core
{
    public enum XmppConnectionStatus
    {
        Failed,

        Connecting,

        Connected,

        Disconnected,

        Closing
    }
}
