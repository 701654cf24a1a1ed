/*
 * Reports a group change: the group id, an Errors outcome, a ChangesType action and an optional
 * list of friend ids.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    using Landatro.CSuite.Core.Events;
    using Landatro.CSuite.Core.Requests;

    public class UpdateGroupInfo
    {
        public string GroupId { get; private set; }

        public List<string> Friends { get; private set; }

        public Errors Response { get; private set; }

        public ChangesType ActionType { get; private set; }

        /// <summary>
        /// friends defaults to null, so any consumer must handle a missing list. The parameters
        /// come in a different order from the properties.
        /// </summary>
        public UpdateGroupInfo(string groupId, Errors response, ChangesType actionType, List<string> friends = null)
        {
            GroupId = groupId;
            Response = response;
            Friends = friends;
            ActionType = actionType;
        }
    }
}
