using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Membership of one friend (FriendId, or MemberId in the storage-request path) in a group.
    /// </summary>
    public class GroupParticipants : RealmObject
    {
        [Indexed]
        public string GroupId { get; set; }

        [Indexed]
        public string FriendId { get; set; }

        public bool IsAdmin { get; set; }

        public bool InGroup { get; set; }

        public string StorageId { get; set; }

        public string MemberId { get; set; }

        public int AdminRole { get; set; }

        public string DeletedBy { get; set; }

        public Friend Group { get; set; }
    }
}
