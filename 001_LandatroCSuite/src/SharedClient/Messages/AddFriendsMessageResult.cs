namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Reply to SaveFriendsListMessage once the friends are stored.
    /// </summary>
    public class AddFriendsMessageResult
    {
    }
}
