/*
 * Presents an image message, adding a thumbnail and a resolution to the shared file fields. The
 * constructor copies these values from the wrapped image message. Whenever the underlying message
 * is set, including during base construction, the override refreshes only the thumbnail from the
 * raw message.
 */
namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.SharedClient.Models;
    using System;

    public class ImageMessageViewModel : FileMessageViewModel
    {
        /// <summary>
        /// The state of the Thumbnail property.
        /// </summary>
        private byte[] thumbnail;

        /// <summary>
        /// The state of the Resolution property.
        /// </summary>
        private Resolution resolution;

        public ImageMessageViewModel(ImageMessage message)
            : base(message)
        {
            this.FileName = message.FileName;
            // This writes the field rather than the property, so the constructor raises no change
            // notification for the thumbnail.
            thumbnail = message.Thumbnail;
            this.Extension = message.Extension;
            this.CloudFileName = message.CloudFileName;
            this.FileType = message.Type;
            this.Resolution = message.Resolution;
            this.FileSize = message.FileSize;
        }

        /// <summary>
        /// This replaces the file base's version, so CloudFileName and FileType are not refreshed
        /// when the underlying message changes.
        /// </summary>
        protected override void OnUnderlyingMessageChanged(Message msg)
        {
            Thumbnail = msg.Thumbnail;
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

        public override void OnAppearing()
        {
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
