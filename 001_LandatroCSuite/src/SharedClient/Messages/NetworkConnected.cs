/*
 * Message object carrying a NetworkType, assigned only by its constructor and read-only outside.
 */
using System;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class NetworkConnected
    {
        public NetworkType Type { get; private set; }
        public NetworkConnected(NetworkType type)
        {
            Type = type;
        }
    }
}
