using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A change of kind Type to the group GroupId, with the participants it concerns.
    /// </summary>
    public class GroupChangedNotificationV1 : PushedEvent
    {
        public string ReceiverDeviceId { get; set; }
        public ChangesType Type { get; set; }
        public string GroupId { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public bool IsAvatarExist { get; set; }
        public string ChangesAuthorId { get; set; }
        public string AddOrRemoveBy { get; set; }
        public GroupChatParticipant[] Participants { get; set; }
    }
}
