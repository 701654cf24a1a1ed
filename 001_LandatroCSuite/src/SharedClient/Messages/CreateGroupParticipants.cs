/*
 * Wraps a list of GroupParticipants models. The constructor stores the list reference as given, so
 * a null list or a list shared with other code passes straight through.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    using Landatro.CSuite.SharedClient.Models;

    public class CreateGroupParticipants
    {
        public List<GroupParticipants> GroupParticipantsList { get; private set; }

        public CreateGroupParticipants(List<GroupParticipants> groupParticipantsList)
        {
            GroupParticipantsList = groupParticipantsList;
        }
    }
}
