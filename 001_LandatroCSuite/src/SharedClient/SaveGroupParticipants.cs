using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.SharedClient
{
    public class SaveGroupParticipants
    {
        public GroupChangedNotificationV1 Notification { get; private set; }

        public SaveGroupParticipants(GroupChangedNotificationV1 notification)
        {
            Notification = notification;
        }
    }
}
