namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.Core.Requests;
    using Landatro.CSuite.SharedClient.Models;
    using System;

    /// <summary>
    /// Chat item for any file-based message. Image, video and audio items extend it.
    /// </summary>
    public class FileMessageViewModel : MessageViewModel
    {
        /// <summary>
        /// The state of the FilePath property.
        /// </summary>
        private string filepath;

        /// <summary>
        /// The state of the FileName property.
        /// </summary>
        private string filename;

        /// <summary>
        /// The state of the Extension property.
        /// </summary>
        private string extension;

        /// <summary>
        /// The state of the FileType property.
        /// </summary>
        private MessageType fileType;

        /// <summary>
        /// The state of the FileSize property.
        /// </summary>
        private int filesize;

        private string cloudFileName;

        /// <summary>
        /// The base constructor has already run OnUnderlyingMessageChanged. The assignments below
        /// then overwrite CloudFileName and FileType with the wrapper's values.
        /// </summary>
        public FileMessageViewModel(FileMessage message)
            : base(message.Message)
        {
            CloudFileName = message.CloudFileName;
            FileName = message.FileName;
            Extension = message.Extension;
            FileType = message.Type;
            FileSize = message.FileSize;
        }

        protected override void OnUnderlyingMessageChanged(Message msg)
        {
            // On later changes to the underlying message, its Text is taken as the cloud file
            // name.
            this.CloudFileName = msg.Text;
            this.FileType = msg.Type;
        }

        /// <summary>
        /// Gets or sets the FilePath property.
        /// </summary>
        public string FilePath
        {
            get
            {
                return filepath;
            }

            set
            {
                Set<string>(nameof(FilePath), ref filepath, value);
            }
        }

        /// <summary>
        /// Gets or sets the FileName property.
        /// </summary>
        public string FileName
        {
            get
            {
                return filename;
            }

            set
            {
                Set<string>(nameof(FileName), ref filename, value);
            }
        }

        /// <summary>
        /// Gets or sets the Extension property.
        /// </summary>
        public string Extension
        {
            get
            {
                return extension;
            }

            set
            {
                Set<string>(nameof(Extension), ref extension, value);
            }
        }

        /// <summary>
        /// Gets or sets the FileType property.
        /// </summary>
        public MessageType FileType
        {
            get
            {
                return fileType;
            }

            set
            {
                Set<MessageType>(nameof(FileType), ref fileType, value);
            }
        }

        /// <summary>
        /// Gets or sets the FileSize property.
        /// </summary>
        public int FileSize
        {
            get
            {
                return filesize;
            }

            set
            {
                Set<int>(nameof(FileSize), ref filesize, value);
            }
        }

        /// <summary>
        /// Gets or sets the CloudFileName property.
        /// </summary>
        public string CloudFileName
        {
            get
            {
                return cloudFileName;
            }

            set
            {
                Set<string>(nameof(CloudFileName), ref cloudFileName, value);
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
