/*
 * Plain data object; the inherited Error field tells whether removing the group went through.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to RemoveGroupRequest.
    /// </summary>
    public class RemoveGroupResponse : BaseResponse
    {
        public string GroupId { get; set; }
        public string ReceiverDeviceId { get; set; }
    }
}
