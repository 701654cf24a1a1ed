/*
 * A group with its id, creation time, name, owner, avatar flag and participant array.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class GroupInfoV1
    {
        public String GroupId { get; set; }

        public long CreatedAt { get; set; }

        public String Name { get; set; }

        public bool IsAvatarExist { get; set; }

        public String OwnerId { get; set; }

        /// <summary>
        /// Null until assigned. No constructor creates an empty array.
        /// </summary>
        public GroupChatParticipant[] Participants { get; set; }
    }

}
