using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Wraps the server's group creation reply for delivery inside the client.
    /// </summary>
    public class CreateGroupResponse
    {
        public CreateGroupChatResponse CreateResponse { get; private set; }

        public string GroupId => CreateResponse?.GroupId;

        public string DisplayName => CreateResponse?.GroupName;

        /// <summary>
        /// The creating user and the group picture's file id; the server's answer carries neither.
        /// </summary>
        public string OwnerId { get; set; }

        public string FileId { get; set; }

        public CreateGroupResponse(CreateGroupChatResponse response)
        {
            CreateResponse = response;
        }
    }
}
