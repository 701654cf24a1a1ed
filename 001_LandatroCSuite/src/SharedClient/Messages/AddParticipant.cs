/*
 * Carries a request to add users to a group: the group id, the user and device doing the adding,
 * and the list of participant ids. Setters are private, so only the class itself fills the
 * properties, and the participant list is kept as the caller's reference.
 */
using Landatro.CSuite.Core;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class AddParticipant
    {
        public SelectionMode SelectionMode { get; private set; }

        public string GroupId { get; private set; }

        public string AddedByUserId { get; private set; }

        public string AddedByUserDeviceId { get; private set; }

        public List<string> ParticipantIds { get; private set; }

        public AddParticipant(string groupID, string addedByUserId, string addedByUserDeviceId, List<string> participantIds)
        {
            GroupId = groupID;
            AddedByUserId = addedByUserId;
            AddedByUserDeviceId = addedByUserDeviceId;
            ParticipantIds = participantIds;
        }
    }
}
