/*
 * Asks for a group to be created from participant ids, a group name and a description, all still
 * settable after construction.
 */
using System.Collections.Generic;
namespace Landatro.CSuite.SharedClient.Messages
{
    public class CreateGroupRequest
    {
        public List<string> Participants { get; set; }
        public string Description { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// The description defaults to an empty string rather than null.
        /// </summary>
        public CreateGroupRequest(List<string> participants, string groupName, string description = "")
        {
            Participants = participants;
            GroupName = groupName;
            Description = description;
        }
    }
}
