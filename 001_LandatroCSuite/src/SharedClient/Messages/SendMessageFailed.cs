/*
 * Reports a failed send with its MessageError and optional text, which is an empty string when the
 * caller omits it.
 */
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendMessageFailed
    {
        public MessageError Error { get; private set; }

        public string Text { get; private set; }

        public SendMessageFailed(MessageError error,string text="")
        {
            Error = error;
            Text = text;
        }
    }
}
