/*
 * Defines a locally stored contact record made of name, contact and team strings, a creation time
 * and a user id; a status is kept as a plain int and exposed as an InviteStatus enum.
 */
using System;
using Landatro.CSuite.Core;
using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    [Preserve(AllMembers = true)]
    public class InviteUser : RealmObject
    {
        [Preserve]
        public string FirstName { get; set; }
        [Preserve]
        public string LastName { get; set; }
        [Preserve]
        public string Email { get; set; }
        [Preserve]
        public string MobileNumber { get; set; }
        [Preserve]
        public string TeamName { get; set; }
        [Preserve]
        public string DisplayName { get; set; }
        /// <summary>
        /// Persisted int form of the status; UserStatus casts to and from it, so a stored number
        /// outside InviteStatus still reads back as that raw enum value.
        /// </summary>
        [Preserve]
        public int _userstatus { get; set; }

        public InviteStatus UserStatus
        {
            get => (InviteStatus)_userstatus;
            set => _userstatus = (int)value;
        }
        [Preserve]
        public DateTimeOffset CreatedTime { get; set; }
        [Preserve]
        public string UserId { get; set; }

        [Preserve]
        public InviteUser()
        {
        }
    }
}
