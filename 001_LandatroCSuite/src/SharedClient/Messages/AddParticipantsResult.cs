/*
 * Reports the outcome of adding participants to a group for one receiving device, with an Errors
 * value as the response and the resulting participants. Properties have private setters and are
 * set only in the constructor.
 */
using System.Collections.Generic;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class AddParticipantsResult
    {
        public string GroupId { get; private set; }

        public string ReceiverDeviceId { get; private set; }

        public Errors Response { get; private set; }

        public List<GroupChatParticipant> ParticipantsArray { get; private set; }

        /// <summary>
        /// Without a participant list the result carries an empty one.
        /// </summary>
        public AddParticipantsResult(string groupID, string receiverDeviceId, Errors response, List<GroupChatParticipant> participantsArray = null)
        {
            GroupId = groupID;
            ReceiverDeviceId = receiverDeviceId;
            Response = response;
            // The ?? keeps ParticipantsArray non-null, so readers can enumerate it without a null
            // check.
            ParticipantsArray = participantsArray ?? new List<GroupChatParticipant>();
        }
    }
}
