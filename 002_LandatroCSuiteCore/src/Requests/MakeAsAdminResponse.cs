/*
 * Carries the result of making a group member admin: the group, the receiving device and that
 * GroupChatParticipant.
 */
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to MakeAsAdminRequest.
    /// </summary>
    public class MakeAsAdminResponse : BaseResponse
    {
        public string GroupId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public GroupChatParticipant Participant { get; set; }
    }
}
