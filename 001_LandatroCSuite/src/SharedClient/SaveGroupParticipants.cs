/*
 * Wraps a group-change notification and exposes its group id, name and participants in the shapes
 * the client stores. Each read recomputes the value from the notification, so changes made to a
 * returned participant list are not kept.
 */
using System.Collections.Generic;
using System.Linq;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient
{
    public class SaveGroupParticipants
    {
        public GroupChangedNotificationV1 Notification { get; private set; }

        /// <summary>
        /// Null when the object was built with a null notification; in that case
        /// GroupChatParticipant still yields an empty list.
        /// </summary>
        public string GroupId => Notification?.GroupId;

        public string DisplayName => Notification?.Name;

        /// <summary>
        /// Id of the group's picture file; not sent with the notification.
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// The notification's participants as membership rows of this group (admins have role 1).
        /// </summary>
        public List<GroupParticipants> GroupChatParticipant => Notification?.Participants?
            .Select(p => new GroupParticipants { GroupId = GroupId, FriendId = p.UserId, MemberId = p.UserId, IsAdmin = p.IsAdmin, AdminRole = p.IsAdmin ? 1 : 0 })
            .ToList() ?? new List<GroupParticipants>();

        public SaveGroupParticipants(GroupChangedNotificationV1 notification)
        {
            Notification = notification;
        }
    }
}
