/*
 * Adds the group and the receiving device to the base response fields.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to AddParticipantsRequestV1.
    /// </summary>
    public class AddParticipantsResponse : BaseResponse
    {
        public string GroupId { get; set; }
        public string ReceiverDeviceId { get; set; }
    }
}
