/*
 * Reports that a receiving user saw a set of messages, named by their tokens, at one shared time;
 * the token list is stored as passed.
 */
using System;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class MarkMessageAsSeen
    {
        public List<string> MessageTokens { get; private set; }

        public DateTimeOffset SeenAt { get; private set; }

        public string ReceiverUserId { get; private set; }

        public MarkMessageAsSeen(string receiverUserId, List<string> messageTokens, DateTimeOffset seenAt)
        {
            ReceiverUserId = receiverUserId;
            MessageTokens = messageTokens;
            SeenAt = seenAt;
        }
    }
}
