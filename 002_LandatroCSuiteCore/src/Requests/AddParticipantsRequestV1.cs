/*
 * Plain data object naming the group, the adding user and device, and the ids to add; TenantId
 * comes from BaseRequest.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Adds ParticipantIds to the group GroupId.
    /// </summary>
    public class AddParticipantsRequestV1 : BaseRequest
    {
        public string GroupId { get; set; }
        public string AddedByUserId { get; set; }
        public string AddedByUserDeviceId { get; set; }
        public string[] ParticipantIds { get; set; }
        public RequestType RequestType { get; set; }
    }
}
