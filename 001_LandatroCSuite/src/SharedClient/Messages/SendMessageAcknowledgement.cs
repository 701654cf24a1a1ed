/*
 * Reports, for one device, a status for a batch of message tokens and the time the acknowledgement
 * arrived. Every token in the list shares that status and time, and the list is stored as passed.
 */
using System;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendMessageAcknowledgement
    {
        public string DeviceId { get; private set; }

        public List<string> MessageTokens { get; private set; }

        public MessageStatus Status { get; private set; }

        public DateTimeOffset AckReceivedTime { get; private set; }

        public SendMessageAcknowledgement(string deviceId, List<string> messageTokens, MessageStatus status, DateTimeOffset ackReceivedTime)
        {
            DeviceId = deviceId;
            MessageTokens = messageTokens;
            Status = status;
            AckReceivedTime = ackReceivedTime;
        }
    }
}
