/*
 * Asks for a broadcast to be created from participant ids, a group name and a description, all
 * still settable after construction.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;
    public class CreateBroadcastRequest
    {
        public List<string> Participants { get; set; }
        public string Description { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// The description defaults to an empty string rather than null.
        /// </summary>
        public CreateBroadcastRequest(List<string> participants, string groupName, string description = "")
        {
            Participants = participants;
            GroupName = groupName;
            Description = description;
        }
    }
}
