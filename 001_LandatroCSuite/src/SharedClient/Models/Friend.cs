using System;
using Realms;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// A contact, group or broadcast list of the account. UserId is the primary key (a group's
    /// UserId is the group id).
    /// </summary>
    public class Friend : RealmObject
    {
        public Friend()
        {
        }

        /// <summary>
        /// Takes the contact fields the server sends for a friend.
        /// </summary>
        public Friend(FriendV1 friend)
        {
            UserId = friend.UserId;
            Email = friend.Email;
            DialingNumber = friend.DialingNumber;
            FriendType = friend.Type;
            DisplayName = friend.DisplayName;
            IsAvatar = friend.iSAvatar;
        }

        [PrimaryKey]
        public string UserId { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public string DialingNumber { get; set; }

        public string MobileNumber => DialingNumber;

        /// <summary>
        /// FriendType stored as its int, so queries filter on it.
        /// </summary>
        [Indexed]
        public int _friendType { get; set; }

        public FriendType FriendType
        {
            get => (FriendType)_friendType;
            set => _friendType = (int)value;
        }

        public bool IsAvatar { get; set; }

        public string AvatarSmall { get; set; }

        public string AvatarLarge { get; set; }

        public bool IsFavourite { get; set; }

        public bool NotificationsEnabled { get; set; }

        public bool IsMute { get; set; }

        public string UserStatusmessage { get; set; }

        public bool IsGroup { get; set; }

        public bool IsGroupDeleted { get; set; }

        public string GroupId { get; set; }

        public string AccountId { get; set; }

        public string StorageId { get; set; }

        public string FileId { get; set; }

        public string DeletedBy { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset ModifiedAt { get; set; }

        public DateTimeOffset? ModifiedDate { get; set; }

        public DateTimeOffset LastModifiedTime { get; set; }

        // A picker's mark, not stored.
        [Ignored]
        public bool IsSelected { get; set; }
    }
}
