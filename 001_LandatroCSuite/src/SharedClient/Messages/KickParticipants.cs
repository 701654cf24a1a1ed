/*
 * Holds a request and its result for removing participants from a group. KickParticipants records
 * the group, the user and device doing the removal, and the ids to remove. KickParticipantsResult
 * carries the group, the receiving device, an Errors outcome and the affected ids.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    public class KickParticipants
	{
	    public string GroupId { get; private set; }

        public string RemovedByUserId { get; private set; }

        public string RemovedByDeviceId { get; private set; }

        public List<string> ParticipantIds { get; private set; }

        public KickParticipants(string groupID, string removedByUserId,string removedByDeviceId, List<string> participantIds)
	    {
	        GroupId = groupID;
	        RemovedByUserId = removedByUserId;
            RemovedByDeviceId = removedByDeviceId;
            ParticipantIds = participantIds;
	    }
    }

    public class KickParticipantsResult
    {
        public string GroupId { get; private set; }

        public string ReceiverDeviceId { get; private set; }

        public List<string> ParticipantIds { get; private set; }

        /// <summary>
        /// Participants returns the same list instance as ParticipantIds, not a copy.
        /// </summary>
        public List<string> Participants => ParticipantIds;

        public Core.Requests.Errors Response { get; private set; }

        /// <summary>
        /// The id list defaults to null, so a result built without it exposes null through both
        /// ParticipantIds and Participants.
        /// </summary>
        public KickParticipantsResult(string groupID, string receiverDeviceId, Core.Requests.Errors response, List<string> participantIds = null)
        {
            GroupId = groupID;
            Response = response;
            ReceiverDeviceId = receiverDeviceId;
            ParticipantIds = participantIds;
        }
    }
}
