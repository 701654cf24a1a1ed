/*
 * Carries alert text for an account; the constructor takes the message before the account id.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class NotifyAlertMessage
    {
        public string AccountId { get; private set; }

        public string Message { get; private set; }

        public NotifyAlertMessage( string message, string accountId)
        {
            Message = message;
            AccountId = accountId;
        }
    }
}
