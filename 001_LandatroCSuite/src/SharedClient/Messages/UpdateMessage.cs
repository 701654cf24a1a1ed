namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Drops a stored message with all its per-device copies.
    /// </summary>
    public class UpdateMessage
    {
        public string messageToken { get; private set; }

        public UpdateMessage(string messageToken)
        {
            this.messageToken = messageToken;
        }
    }
}
