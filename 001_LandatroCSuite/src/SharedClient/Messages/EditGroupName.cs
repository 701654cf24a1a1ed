namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Renames a group. Sent out it asks the server; received (EventId set) it renames locally.
    /// </summary>
    public class EditGroupName
    {
        public string GroupId { get; private set; }

        public string NewGroupName { get; private set; }

        public string UserDevcieId { get; private set; }

        public string EventId { get; private set; }

        public string AuthorId { get; private set; }

        public string ImagePath { get; set; }

        public EditGroupName(string groupId, string newGroupName, string userDeviceId, string eventId, string authorId)
        {
            GroupId = groupId;
            NewGroupName = newGroupName;
            UserDevcieId = userDeviceId;
            EventId = eventId;
            AuthorId = authorId;
        }
    }
}
