namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Removes one stored message; IsModified also removes its per-device copies.
    /// </summary>
    public class DeleteMessage
    {
        public string messageToken { get; private set; }

        public bool IsModified { get; private set; }

        public DeleteMessage(string messageToken, bool isModified)
        {
            this.messageToken = messageToken;
            IsModified = isModified;
        }
    }
}
