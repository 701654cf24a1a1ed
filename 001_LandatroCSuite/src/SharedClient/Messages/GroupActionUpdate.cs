/*
 * Holds a response flag, a group id and a participant list, all settable. There is no constructor,
 * so any member left unset keeps its default value.
 */
using Landatro.CSuite.SharedClient.Models;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class GroupActionUpdate
    {
        public bool IsResponse { get; set; }

        public string GroupID { get; set; }
        public List<GroupParticipants> groupParticipants { get; set; }
    }
}
