namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Asks for the contact pages of UserId.
    /// </summary>
    public class FetchFriendsRequest : BaseRequest
    {
        public string UserId { get; set; }
        public string DeviceId { get; set; }

        public FetchFriendsRequest(string userId, string deviceId)
        {
            UserId = userId;
            DeviceId = deviceId;
        }
    }
}
