namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.SharedClient.Models;
    using System;

    /// <summary>
    /// Video chat item that adds a thumbnail, duration and resolution to the file fields.
    /// </summary>
    public class VideoMessageViewModel : FileMessageViewModel
    {
        /// <summary>
        /// The state of the Duration property.
        /// </summary>
        private int duration;

        /// <summary>
        /// The state of the Resolution property.
        /// </summary>
        private Resolution resolution;

        private byte[] thumbnail;

        public VideoMessageViewModel(VideoMessage message)
            : base(message)
        {
            // These assignments run after the base constructors, so the wrapper's values replace
            // those taken from the raw message.
            CloudFileName = message.CloudFileName;
            FileType = message.Type;
            thumbnail = message.Thumbnail;
            Duration = message.Duration;
            Resolution = message.Resolution;
        }

        /// <summary>
        /// Overrides the file-level behaviour, so later message changes refresh only the thumbnail.
        /// </summary>
        protected override void OnUnderlyingMessageChanged(Message msg)
        {
            this.Thumbnail = msg.Thumbnail;
        }

        /// <summary>
        /// Gets or sets the Thumbnail property.
        /// </summary>
        public byte[] Thumbnail
        {
            get
            {
                return thumbnail;
            }

            set
            {
                Set<byte[]>(nameof(Thumbnail), ref thumbnail, value);
            }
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

        /// <summary>
        /// Gets or sets the Resolution property.
        /// </summary>
        public Resolution Resolution
        {
            get
            {
                return resolution;
            }

            set
            {
                Set<Resolution>(nameof(Resolution), ref resolution, value);
            }
        }
    }
}
