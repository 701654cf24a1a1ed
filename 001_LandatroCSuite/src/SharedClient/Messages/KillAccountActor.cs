namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Stops the actors of one account.
    /// </summary>
    public class KillAccountActor
    {
        public string AccountId { get; private set; }

        public KillAccountActor(string accountId)
        {
            AccountId = accountId;
        }
    }
}
