namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    /// <summary>
    /// Trigger to delete the due vapor messages; senders use the shared Instance. Relayed to
    /// subscribers, it carries the tokens of the deleted messages.
    /// </summary>
    public class DeleteEvaporateMessages
    {
        public static DeleteEvaporateMessages Instance = new DeleteEvaporateMessages();

        public List<string> MessagesList { get; private set; }

        public DeleteEvaporateMessages()
        {
        }

        public DeleteEvaporateMessages(List<string> messagesList)
        {
            MessagesList = messagesList;
        }
    }
}
