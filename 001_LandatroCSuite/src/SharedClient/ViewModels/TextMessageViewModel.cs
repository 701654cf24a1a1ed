namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.Core.Requests;
    using Landatro.CSuite.SharedClient.Models;
    using System;

    /// <summary>
    /// Text chat item that mirrors the message's text and type.
    /// </summary>
    public class TextMessageViewModel : MessageViewModel
    {
        /// <summary>
        /// The state of the Text property.
        /// </summary>
        private string text;

        /// <summary>
        /// The state of the Type property.
        /// </summary>
        private MessageType type;

        public TextMessageViewModel(Message message)
            : base(message)
        {
        }

        /// <summary>
        /// Gets or sets the Text property.
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                Set<string>(nameof(Text), ref text, value);
            }
        }

        /// <summary>
        /// Gets or sets the Type property.
        /// </summary>
        public MessageType Type
        {
            get
            {
                return type;
            }

            set
            {
                Set<MessageType>(nameof(Type), ref type, value);
            }
        }

        /// <summary>
        /// Runs from the base constructor and on every reassignment of UnderlyingMessage, so Text
        /// and Type always track the current message.
        /// </summary>
        protected override void OnUnderlyingMessageChanged(Message msg)
        {
            Text = msg.Text;
            Type = msg.Type;
        }
    }
}
