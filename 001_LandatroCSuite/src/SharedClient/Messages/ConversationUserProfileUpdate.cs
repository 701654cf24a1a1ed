namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Tells an open conversation or group screen that a user's profile picture was set or removed.
    /// </summary>
    public class ConversationUserProfileUpdate
    {
        public string UserID { get; private set; }

        public bool IsAvator { get; private set; }

        public ConversationUserProfileUpdate(string userId, bool isAvator)
        {
            UserID = userId;
            IsAvator = isAvator;
        }
    }
}
