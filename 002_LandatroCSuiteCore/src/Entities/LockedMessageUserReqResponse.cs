/*
 * Records a user's request for a locked message, or the response to one, as combinable flags keyed
 * by the message Guid.
 */
using Landatro.CSuite.Core.Enums;
using System;

namespace Landatro.CSuite.Core.Entities
{
    /// <summary>
    /// Each named value is a distinct bit, so Response|Allowed is 6 and a denied response is 10.
    /// </summary>
    [Flags]
    public enum LockedMessageType
    {
        None = 0,
        Request = 1,
        Response = 2,
        Allowed = 4,
        Deny = 8

    }
    public class LockedMessageUserReqResponse
    {
        public String UserId { get; set; }
        public Guid LockedMessageId { get; set; }
        public LockedMessageType Type { get; set; }
    }
}
