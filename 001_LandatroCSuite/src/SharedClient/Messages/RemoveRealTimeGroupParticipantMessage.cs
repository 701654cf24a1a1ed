/*
 * Holds one participant-removed notice as fixed values. The constructor is the only place that
 * sets them, and it checks none of its arguments.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System;

    /// <summary>
    /// A participant (UserId, UserName) removed from a group by another user (ActionUserId).
    /// </summary>
    public class RemoveRealTimeGroupParticipantMessage
    {
        public string GroupId { get; private set; }

        public string UserId { get; private set; }

        /// <summary>
        /// Unlike the add notice, this one carries the removed user's own name and no name for the
        /// acting user.
        /// </summary>
        public string UserName { get; private set; }

        public string ActionUserId { get; private set; }

        public DateTimeOffset NotificationTime { get; private set; }

        public RemoveRealTimeGroupParticipantMessage(string groupId, string userId, string userName, string actionUserId, DateTimeOffset notificationTime)
        {
            GroupId = groupId;
            UserId = userId;
            UserName = userName;
            ActionUserId = actionUserId;
            NotificationTime = notificationTime;
        }
    }
}
