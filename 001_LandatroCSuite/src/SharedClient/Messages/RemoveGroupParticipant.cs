/*
 * Asks for participants to be removed from a group, recording the group id, the removing user and
 * device, and the list of participant ids.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class RemoveGroupParticipant
    {
        public string GroupId { get; private set; }
        public string RemovedByUserId { get; private set; }
        public string RemovedByDeviceId { get; private set; }

        public List<string> ParticipantIds { get; private set; }

        /// <summary>
        /// The participant list is stored as passed, with no check for null or duplicate ids.
        /// </summary>
        public RemoveGroupParticipant(string groupId, string removedbyUid, string removedByDeviceId, List<string> participantIds)
        {
            GroupId = groupId;
            RemovedByUserId = removedbyUid;
            RemovedByDeviceId = removedByDeviceId;
            ParticipantIds = participantIds;
        }
    }
}
