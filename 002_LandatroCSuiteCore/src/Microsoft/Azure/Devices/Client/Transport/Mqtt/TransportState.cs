/*
 * MQTT transport states held as bit values, with aliases for two of them.
 */
using System;

namespace Microsoft.Azure.Devices.Client.Transport.Mqtt
{
    /// <summary>
    /// The bits are 1, 2, 4, 32 and 64, and no member is 0, so a default TransportState has no
    /// name. Connecting equals Opening and Errored equals Error.
    /// </summary>
    [Flags]
    public enum TransportState
    {
        NotInitialized = 0x01,
        Opening = 0x02,
        Open = 0x04,
        Closed = 0x20,
        Error = 0x40,
        Connecting = Opening,
        Errored = Error
    }
}
