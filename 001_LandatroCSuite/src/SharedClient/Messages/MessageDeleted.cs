/*
 * Reports a deleted message by token and account id; the constructor takes the account id first.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class MessageDeleted
    {
        public string MessageToken { get; private set; }

        public string AccountId { get; private set; }

        public MessageDeleted(string accountId, string token)
        {
            AccountId = accountId;
            MessageToken = token;
        }
    }
}
