namespace Landatro.CSuite.SharedClient.Messages.VoIPCallManager
{
    /// <summary>
    /// Gives the call manager the voice number of an account.
    /// </summary>
    public class AddVoIPNumber
    {
        public string AccountId { get; private set; }

        public VoIPNumber Number { get; private set; }

        public AddVoIPNumber(string accountId, VoIPNumber number)
        {
            AccountId = accountId;
            Number = number;
        }
    }
}
