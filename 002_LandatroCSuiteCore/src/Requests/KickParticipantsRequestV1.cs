/*
 * Holds who removes which participants from a group. RequestType is settable, so the sender
 * chooses its value.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Removes ParticipantIds from the group GroupId.
    /// </summary>
    public class KickParticipantsRequestV1 : BaseRequest
    {
        public string GroupId { get; set; }
        public string RemovedByUserId { get; set; }
        public string RemovedByDeviceId { get; set; }
        public string[] ParticipantIds { get; set; }
        public RequestType RequestType { get; set; }
    }
}
