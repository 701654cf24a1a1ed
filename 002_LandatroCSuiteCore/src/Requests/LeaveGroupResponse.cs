/*
 * Reports that a user left a group, naming the group, that user and the receiving device.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to LeaveGroupRequest.
    /// </summary>
    public class LeaveGroupResponse : BaseResponse
    {
        public string GroupId { get; set; }
        public string LeftByUserId { get; set; }
        public string ReceiverDeviceId { get; set; }
    }
}
