/*
 * Realm-stored recent-activity entry for a user, holding the latest message text, a count, flags
 * and times. Its two enums are kept in int backing properties that the enum properties cast to and
 * from.
 */
using System;
using Realms;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Models
{
    public class RecentActivity : RealmObject
    {
        public string UserName { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Int store for MessageType; the enum property casts both ways, so an int with no named
        /// member reads back as that number cast to MessageType.
        /// </summary>
        private int messageType { get; set; }

        public MessageType MessageType
        {
            get { return (MessageType)messageType; }
            set { messageType = (int)value; }
        }

        /// <summary>
        /// Int store behind RecentItemType; setting it directly skips the enum, and any int is
        /// accepted.
        /// </summary>
        public int _recentItemType { get; set; }

        public RecentActivityType RecentItemType
        {
            get { return (RecentActivityType)_recentItemType; }
            set { _recentItemType = (int)value; }
        }

        public string Message { get; set; }

        public DateTimeOffset ItemLastmodifiedTime { get; set; }

        public int Count { get; set; }

        public bool IsDirty { get; set; }

        public bool IsIncomingMessage { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Getter-only alias of UserName, so it is not stored separately and always matches
        /// UserName.
        /// </summary>
        public string FriendId => UserName;

        public string AvatarFileName { get; set; }

        public DateTimeOffset UpdatedAt { get; set; }
    }
}
