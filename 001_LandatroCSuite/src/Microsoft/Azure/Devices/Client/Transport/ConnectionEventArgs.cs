/*
 * Event data carrying a connection status together with the reason for its change.
 */
using System;

namespace Microsoft.Azure.Devices.Client.Transport
{
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionStatus ConnectionStatus { get; set; }
        public ConnectionStatusChangeReason ConnectionStatusChangeReason { get; set; }
    }
}
