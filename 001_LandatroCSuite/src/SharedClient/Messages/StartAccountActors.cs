/*
 * Carries the id of the account whose actors are to be started.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class StartAccountActors
    {
        public string AccountId { get; private set; }
        public StartAccountActors(string accountId)
        {
            AccountId = accountId;
        }
    }
}
