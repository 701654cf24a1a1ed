/*
 * Sets a new status for one message token along with one timestamp, which stands for the delivery
 * or seen time depending on the status.
 */
using System;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UpdateMessageStatus
    {
        public string MessageToken { get; private set; }

        public MessageStatus Status { get; private set; }

        public DateTimeOffset DeliveredOrSeenAt { get; private set; }

        public UpdateMessageStatus(string token, MessageStatus status, DateTimeOffset deliveredOrSeenAt)
        {
            MessageToken = token;
            Status = status;
            DeliveredOrSeenAt = deliveredOrSeenAt;
        }
    }
}
