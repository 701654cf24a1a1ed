/*
 * Presence update from one device of a user: the last-seen time and the reported status.
 */
using Landatro.CSuite.Core.Enums;
using ESS.ServerClient.Core;
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class UserPresenceMessage
    {
        public String UserId { get; set; }
        public String DeviceId { get; set; }
        public long LastSeenTime { get; set; }
        public Presence Status { get; set; }
    }
}
