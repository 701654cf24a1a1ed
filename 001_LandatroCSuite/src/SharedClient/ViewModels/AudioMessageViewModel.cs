/*
 * Presents an audio message: the constructor copies the file fields and the duration from the
 * wrapped audio message. When the underlying message is set later, only the file type is
 * refreshed.
 */
namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.SharedClient.Models;
    using System;

    public class AudioMessageViewModel : FileMessageViewModel
    {
        /// <summary>
        /// The state of the Duration property.
        /// </summary>
        private int duration;

        public AudioMessageViewModel(AudioMessage message)
            : base(message)
        {
            this.FileName = message.FileName;
            this.Extension = message.Extension;
            this.CloudFileName = message.CloudFileName;
            this.FileType = message.Type;
            // Duration is the only value the file base constructor does not already copy.
            this.Duration = message.Duration;
            this.FileSize = message.FileSize;
        }

        /// <summary>
        /// This replaces the file base's handling, so CloudFileName is no longer refreshed from
        /// Text. It also runs inside base construction, before this constructor's body.
        /// </summary>
        protected override void OnUnderlyingMessageChanged(Message msg)
        {
            this.FileType = msg.Type;
        }

        /// <summary>
        /// Gets or sets the Duration property.
        /// </summary>
        public int Duration
        {
            get
            {
                return duration;
            }

            set
            {
                Set<int>(nameof(Duration), ref duration, value);
            }
        }
    }
}
