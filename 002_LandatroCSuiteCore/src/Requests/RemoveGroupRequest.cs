namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Deletes the group GroupId.
    /// </summary>
    public class RemoveGroupRequest : BaseRequest
    {
        public string GroupId { get; set; }
        public string RequestedUserId { get; set; }
        public string RequestUserDeviceId { get; set; }
    }
}
