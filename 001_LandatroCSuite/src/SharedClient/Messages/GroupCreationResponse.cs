/*
 * Reports the result of creating a group: the new group's id and an Errors value for the outcome,
 * both fixed by the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using Landatro.CSuite.Core.Requests;

    public class GroupCreationResponse
    {
        public string GroupId { get; private set; }
        public Errors Response { get; private set; }

        public GroupCreationResponse(string groupId, Errors response)
        {
            GroupId = groupId;
            Response = response;
        }
    }
}
