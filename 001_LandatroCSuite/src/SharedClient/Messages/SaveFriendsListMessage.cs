namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Asks the sender to store a friends list; answered with AddFriendsMessageResult.
    /// </summary>
    public class SaveFriendsListMessage
    {
    }
}
