namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// LeftByUserId leaves the group GroupId.
    /// </summary>
    public class LeaveGroupRequest : BaseRequest
    {
        public string GroupId { get; set; }
        public string LeftByUserId { get; set; }
        public string LeftByDeviceId { get; set; }
    }
}
