using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Makes Participant an admin of the group GroupId, or no longer one (Participant.IsAdmin).
    /// </summary>
    public class MakeAsAdminRequest : BaseRequest
    {
        public string GroupId { get; set; }
        public string AddedByUserId { get; set; }
        public string AddedByDeviceId { get; set; }
        public GroupChatParticipant Participant { get; set; }
        public RequestType RequestType { get; set; }
    }
}
