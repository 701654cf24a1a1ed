/*
 * Holds a user's list of status entries and exposes the first entry's text, type, creation and
 * expiry times through computed properties.
 */
using System;

using System.Collections.Generic;
using System.Linq;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class CustomUserStatus
    {
        public List<Models.UserStatus> StatusMsges { get; private set; }

        public DateTimeOffset ModifiedDate { get; private set; }

        public bool IsDelete { get; private set; }

        public string UserId { get; private set; }

        /// <summary>
        /// The user whose status this is; null for the account's own status.
        /// </summary>
        public string OwnerId { get; set; }

        /// <summary>
        /// Each derived property reads only the first status in the list; a null or empty list
        /// gives a null Message and a StatusType of 0.
        /// </summary>
        public string Message => StatusMsges?.FirstOrDefault()?.StatusMsg;

        public int StatusType => StatusMsges?.FirstOrDefault()?._StatusType ?? 0;

        /// <summary>
        /// Falls back to the current UTC time when there is no first status, so the result is never
        /// null.
        /// </summary>
        public DateTimeOffset? DateCreated => StatusMsges?.FirstOrDefault()?._DateCreated ?? DateTimeOffset.UtcNow;

        /// <summary>
        /// Not stored: each read returns the current UTC time.
        /// </summary>
        public DateTimeOffset? DateEdited => DateTimeOffset.UtcNow;

        public DateTimeOffset? ExpireTime => StatusMsges?.FirstOrDefault()?._ExpiresAfter;

        public CustomUserStatus(string userstatus, List<Models.UserStatus> userStatus, bool isdelete = false)
        {
            StatusMsges = new List<Models.UserStatus>();
            StatusMsges = userStatus;
            IsDelete = isdelete;
            // UserId comes from the first parameter, named userstatus.
            UserId = userstatus;
        }
    }
}
