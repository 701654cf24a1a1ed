/*
 * A user's text status together with the time it was created.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class UserStatusMessage
    {
        public String UserId { get; set; }

        public String StatusMessage { get; set; }

        public long CreatedTime { get; set; }

        /// <summary>
        /// Leaves the strings null and CreatedTime 0, for callers that fill the properties later.
        /// </summary>
        public UserStatusMessage() { }
        public UserStatusMessage(String userId, String statusMessage, long createdTime)
        {
            UserId = userId;
            StatusMessage = statusMessage;
            CreatedTime = createdTime;
        }
    }
}
