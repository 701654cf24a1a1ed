/*
 * Wraps one Message to be stored, set once by the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SaveMessage
    {
        public Message MessageItem { get; private set; }

        public SaveMessage(Message msg)
        {
            MessageItem = msg;
        }
    }
}
