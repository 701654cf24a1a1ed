/*
 * Wraps a Message in a public field that can be reassigned.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendMessage
    {
        public Message Message;

        public SendMessage(Message message)
        {
            Message = message;
        }
    }
}
