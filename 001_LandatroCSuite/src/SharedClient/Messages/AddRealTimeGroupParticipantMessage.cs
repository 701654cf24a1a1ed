/*
 * Holds one participant-added notice as fixed values. The constructor is the only place that sets
 * them, so a receiver cannot change them. No argument is checked, so null ids pass through as
 * given.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System;

    /// <summary>
    /// A participant (UserId) added to a group by another user (ActionUserId) while online.
    /// </summary>
    public class AddRealTimeGroupParticipantMessage
    {
        public string GroupId { get; private set; }

        public string UserId { get; private set; }

        public string ActionUserId { get; private set; }

        public string ActionUserName { get; private set; }

        /// <summary>
        /// DateTimeOffset keeps the offset it was given, not only the instant.
        /// </summary>
        public DateTimeOffset NotificationTime { get; private set; }

        public AddRealTimeGroupParticipantMessage(string groupId, string userId, string actionUserId, string actionUserName, DateTimeOffset notificationTime)
        {
            GroupId = groupId;
            UserId = userId;
            ActionUserId = actionUserId;
            ActionUserName = actionUserName;
            NotificationTime = notificationTime;
        }
    }
}
