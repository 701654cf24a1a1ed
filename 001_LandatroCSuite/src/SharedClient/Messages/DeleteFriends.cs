namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Removes a friend from local storage.
    /// </summary>
    public class DeleteFriends
    {
        public string UserId { get; private set; }

        public DeleteFriends(string userId)
        {
            UserId = userId;
        }
    }
}
