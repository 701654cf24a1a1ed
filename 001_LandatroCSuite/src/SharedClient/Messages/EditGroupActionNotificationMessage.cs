/*
 * Holds one group-admin notice as fixed values. The constructor is the only place that sets them,
 * and it checks none of its arguments.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System;

    /// <summary>
    /// A group admin change (MakeAdmin) for UserId, done by ActionUserId; GroupRealTimeAction is
    /// the kind of change as its int.
    /// </summary>
    public class EditGroupActionNotificationMessage
    {
        public string GroupId { get; private set; }

        public string UserId { get; private set; }

        public string ActionUserId { get; private set; }

        public string ActionUserName { get; private set; }

        /// <summary>
        /// Kept as a plain int with no range check, so any number the sender chose comes through
        /// unchanged, including ones no known action matches.
        /// </summary>
        public int GroupRealTimeAction { get; private set; }

        /// <summary>
        /// Whether UserId gains or loses admin rights.
        /// </summary>
        public bool MakeAdmin { get; private set; }

        /// <summary>
        /// Named RealTimeNotificationTime here, while the other group notices call the same kind of
        /// value NotificationTime.
        /// </summary>
        public DateTimeOffset RealTimeNotificationTime { get; private set; }

        public EditGroupActionNotificationMessage(string groupId, string userId, string actionUserId, string actionUserName,
            int groupRealTimeAction, bool makeAdmin, DateTimeOffset realTimeNotificationTime)
        {
            GroupId = groupId;
            UserId = userId;
            ActionUserId = actionUserId;
            ActionUserName = actionUserName;
            GroupRealTimeAction = groupRealTimeAction;
            MakeAdmin = makeAdmin;
            RealTimeNotificationTime = realTimeNotificationTime;
        }
    }
}
