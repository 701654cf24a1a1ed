/*
 * Acknowledges a batch of message tokens for one sender device; the list reference is stored as
 * passed, not copied.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class MyMessageSyncAck
    {
        public List<string> MessageTokens { get; private set; }

        public string SenderDeviceId { get; private set; }

        public MyMessageSyncAck(string senderDeviceId, List<string> messageTokens)
        {
            SenderDeviceId = senderDeviceId;
            MessageTokens = messageTokens;
        }
    }
}
