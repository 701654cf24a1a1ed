/*
 * Returns the group id with its new name and the device it is meant for.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to EditGroupNameRequest.
    /// </summary>
    public class EditGroupNameResponse : BaseResponse
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string ReceiverDeviceId { get; set; }
    }
}
