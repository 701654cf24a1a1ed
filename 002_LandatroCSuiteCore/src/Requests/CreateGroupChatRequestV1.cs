namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Creates a group owned by OwnerId with these participants; CreatedTime in UTC ticks.
    /// </summary>
    public class CreateGroupChatRequestV1 : BaseRequest
    {
        public string OwnerId { get; set; }
        public string OwnerDeviceId { get; set; }
        public string GroupName { get; set; }
        public string Description { get; set; }
        public string[] Participants { get; set; }
        public bool IsRemoteGroup { get; set; }
        public long CreatedTime { get; set; }
    }
}
