namespace Landatro.CSuite.Core.Entities
{
    /// <summary>
    /// A contact or group as the chat server sends it: Devices are the contact's device ids,
    /// Participants the members of a group.
    /// </summary>
    public class FriendV1
    {
        public string UserId { get; set; }

        public string Email { get; set; }

        public string DialingNumber { get; set; }

        public string DisplayName { get; set; }

        public string Name { get; set; }

        public FriendType Type { get; set; }

        public bool iSAvatar { get; set; }

        public string[] Devices { get; set; }

        public GroupParticipantV1[] Participants { get; set; }

        public FriendV1() { }
        public FriendV1(string userId, string email, string dialingNumber, string displayName, FriendType type,
            string[] devices, bool isAvatar, string name)
        {
            UserId = userId;
            Email = email;
            DialingNumber = dialingNumber;
            DisplayName = displayName;
            Type = type;
            Devices = devices;
            iSAvatar = isAvatar;
            Name = name;
        }
    }
}
