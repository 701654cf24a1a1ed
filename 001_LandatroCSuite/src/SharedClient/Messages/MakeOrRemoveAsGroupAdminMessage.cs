/*
 * Holds a request and its result for changing one participant's admin role in a group. The request
 * records the group, the acting user and device, and the GroupChatParticipant affected. The result
 * carries the receiving device, an Errors outcome and, optionally, that participant.
 */
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class MakeOrRemoveAsGroupAdminMessage
    {
        public string GroupId { get; private set; }

        public string AddedByUserId { get; private set; }

        public string AddedByDeviceId { get; private set; }

        public GroupChatParticipant Participant { get; private set; }

        /// <summary>
        /// The participant object is stored by reference, so later changes to it are visible
        /// through this message.
        /// </summary>
        public MakeOrRemoveAsGroupAdminMessage(string groupId, string addedByUserId, string addedByDeviceId, GroupChatParticipant participant)
        {
            GroupId = groupId;
            AddedByUserId = addedByUserId;
            AddedByDeviceId = addedByDeviceId;
            Participant = participant;
        }
    }

    public class MakeOrRemoveAsGroupAdminMessageResult
    {
        public string GroupId { get; private set; }

        public string ReceiverDeviceId { get; private set; }

        public GroupChatParticipant Participant { get; private set; }

        public Core.Requests.Errors Response { get; private set; }

        /// <summary>
        /// participant defaults to null when the result reports only the outcome.
        /// </summary>
        public MakeOrRemoveAsGroupAdminMessageResult(string groupId, string receiverDeviceId, Core.Requests.Errors response, GroupChatParticipant participant = null)
        {
            GroupId = groupId;
            ReceiverDeviceId = receiverDeviceId;
            Response = response;
            Participant = participant;
        }
    }
}
