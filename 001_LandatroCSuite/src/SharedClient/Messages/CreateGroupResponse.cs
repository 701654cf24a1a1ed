using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Wraps the server's group creation reply for delivery inside the client.
    /// </summary>
    public class CreateGroupResponse
    {
        public CreateGroupChatResponse CreateResponse { get; private set; }

        public CreateGroupResponse(CreateGroupChatResponse response)
        {
            CreateResponse = response;
        }
    }
}
