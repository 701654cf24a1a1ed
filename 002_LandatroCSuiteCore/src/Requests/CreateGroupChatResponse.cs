namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to CreateGroupChatRequestV1; CreatedAt in UTC ticks.
    /// </summary>
    public class CreateGroupChatResponse : BaseResponse
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public long CreatedAt { get; set; }
    }
}
