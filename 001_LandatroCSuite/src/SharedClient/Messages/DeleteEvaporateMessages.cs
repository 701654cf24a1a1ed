namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Field-less trigger; senders use the shared Instance.
    /// </summary>
    public class DeleteEvaporateMessages
    {
        public static DeleteEvaporateMessages Instance = new DeleteEvaporateMessages();
    }
}
