/*
 * Wraps a GroupChangedNotificationV1 event and exposes its group id and participants through
 * pass-through properties.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;
    using Landatro.CSuite.Core.Entities;
    using Landatro.CSuite.Core.Events;

    public class GroupChangeNotificationsResponse
    {
        public GroupChangedNotificationV1 GroupChangedNotification { get; private set; }

        /// <summary>
        /// Null-conditional access means GroupId and ChangedObjects return null, instead of
        /// throwing, when the wrapped notification is null.
        /// </summary>
        public string GroupId => GroupChangedNotification?.GroupId;

        public IEnumerable<GroupChatParticipant> ChangedObjects => GroupChangedNotification?.Participants;

        public GroupChangeNotificationsResponse(GroupChangedNotificationV1 groupChangedNotification)
        {
            GroupChangedNotification = groupChangedNotification;
        }
    }
}
