namespace Landatro.CSuite.SharedClient.Messages.VoIPCallManager
{
    /// <summary>
    /// Registers the account's voice number with its IAX server.
    /// </summary>
    public class RegisterVoiceCall
    {
        public string AccountId { get; private set; }

        public RegisterVoiceCall(string accountId)
        {
            AccountId = accountId;
        }
    }
}
