/*
 * Pairs a group id with a GroupActionType. Both are set once through the constructor and are
 * read-only to other classes.
 */
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class GroupParticipantDetails
    {
        public string GroupId { get; private set; }
        public GroupActionType ActionType{ get; private set; }

        public GroupParticipantDetails(string groupId,GroupActionType actionType)
        {
            GroupId = groupId;
            ActionType = actionType;
        }
    }
}
