using System;
using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// A status text: the preset ones ("At Work", "Available", ...) keyed by their text, the own
    /// status under "OwnUserStatus" and another user's under "&lt;userId&gt;_userStatus".
    /// </summary>
    public class UserStatus : RealmObject
    {
        [PrimaryKey]
        public string Type { get; set; }

        public int _StatusType { get; set; }

        public string _UserStatusMessage { get; set; }

        public DateTimeOffset? _DateCreated { get; set; }

        public DateTimeOffset? _DateEdited { get; set; }

        public DateTimeOffset? _ExpiresAfter { get; set; }

        public bool _IsDefault { get; set; }

        public DateTimeOffset? ModifiedDate { get; set; }

        /// <summary>
        /// The text shown for the status: the stored message, or the preset's own text.
        /// </summary>
        [Ignored]
        public string StatusMsg => string.IsNullOrEmpty(_UserStatusMessage) ? Type : _UserStatusMessage;
    }
}
