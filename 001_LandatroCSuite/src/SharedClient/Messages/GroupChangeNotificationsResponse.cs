namespace Landatro.CSuite.SharedClient.Messages
{
    using Landatro.CSuite.Core.Events;

    /// <summary>
    /// Forwards a group change notification from the server inside the client.
    /// </summary>
    public class GroupChangeNotificationsResponse
    {
        public GroupChangedNotificationV1 GroupChangedNotification { get; private set; }

        public GroupChangeNotificationsResponse(GroupChangedNotificationV1 groupChangedNotification)
        {
            GroupChangedNotification = groupChangedNotification;
        }
    }
}
