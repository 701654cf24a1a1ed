/*
 * One member of a group chat: the user, display name, the group, and whether the member has an
 * avatar and admin rights.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class GroupChatParticipant
    {
        public String UserId { get; set; }

        public String Name { get; set; }

        public bool IsAvatarExist { get; set; }

        public bool IsAdmin { get; set; }

        public String GroupId { get; set; }
    }
}
