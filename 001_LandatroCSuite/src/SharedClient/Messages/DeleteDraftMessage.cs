/*
 * Names the user whose draft is to be deleted. RecipientId returns the same value as UserId, and
 * ConversationType can still be set after construction.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class DeleteDraftMessage
    {
        public string UserId { get; private set; }

        public Models.ConversationType ConversationType { get; set; }

        public string RecipientId => UserId;

        public DeleteDraftMessage(string userId)
        {
            UserId = userId;
        }
    }

}
