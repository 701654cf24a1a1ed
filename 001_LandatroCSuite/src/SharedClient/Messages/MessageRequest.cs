namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Sets the admin flag of a group participant: ActionId is the group id, FriendId the
    /// participant.
    /// </summary>
    public class MessageRequest
    {
        public string ActionId { get; private set; }

        public string FriendId { get; private set; }

        public bool IsAdmin { get; private set; }

        public MessageRequest(string actionId, string friendId, bool isAdmin)
        {
            ActionId = actionId;
            FriendId = friendId;
            IsAdmin = isAdmin;
        }
    }
}
