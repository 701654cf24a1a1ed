/*
 * Carries a Presence value and a last-seen time, both assigned once by the constructor.
 */
using System;
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class LiveEventMessage
    {
        public Presence Status { get; private set; }

        public DateTimeOffset LastSeenTime { get; private set; }

        public LiveEventMessage(Presence status, DateTimeOffset lastSeenTime)
        {
            Status = status;
            LastSeenTime = lastSeenTime;
        }
    }
}
