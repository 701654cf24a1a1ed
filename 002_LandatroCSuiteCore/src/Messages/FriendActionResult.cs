namespace Landatro.CSuite.Core.Messages
{
    /// <summary>
    /// Outcome of storing, updating or deleting the contact UserId.
    /// </summary>
    public class FriendActionResult
    {
        public FriendActionResultType Type { get; private set; }
        public string UserId { get; private set; }

        public FriendActionResult(FriendActionResultType type, string userId)
        {
            Type = type;
            UserId = userId;
        }
    }
}
