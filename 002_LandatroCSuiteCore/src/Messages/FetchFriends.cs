namespace Landatro.CSuite.Core.Messages
{
    /// <summary>
    /// Asks for the contact list. Carries no data; senders use the shared Instance.
    /// </summary>
    public class FetchFriends
    {
        public static FetchFriends Instance = new FetchFriends();
    }
}
