namespace Landatro.CSuite.Core.Messages
{
    /// <summary>
    /// The stored contact list changed. Carries no data; senders use the shared Instance.
    /// </summary>
    public class FriendsUpdated
    {
        public static FriendsUpdated Instance = new FriendsUpdated();
    }
}
