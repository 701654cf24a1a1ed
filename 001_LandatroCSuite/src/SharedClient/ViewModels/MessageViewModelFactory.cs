/*
 * Picks the view model that matches a message's type flags and then applies the three display
 * options.
 */
namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.Core.Requests;
    using Landatro.CSuite.SharedClient.Models;
    using System;

    public static class MessageViewModelFactory
    {
        /// <summary>
        /// Create the specific viewModel message belonging to real message type.
        /// </summary>
        public static MessageViewModel Create(Message msg, bool shouldShowName = false, bool shouldShowDate = false, bool shouldShowAvatar = false)
        {
            MessageViewModel viewModel = null;

            // Flags are tested in a fixed order and the first match wins. For example, a type
            // carrying both Text and Image becomes a text view model. Image, video, audio and file
            // messages are first wrapped in their model type.
            if (msg.Type.HasFlag(MessageType.Text))
            {
                viewModel = new TextMessageViewModel(msg);
            }
            else if (msg.Type.HasFlag(MessageType.Image))
            {
                var photoMsg = new ImageMessage(msg);
                viewModel = new ImageMessageViewModel(photoMsg);
            }
            else if (msg.Type.HasFlag(MessageType.Video))
            {
                var videoMsg = new VideoMessage(msg);
                viewModel = new VideoMessageViewModel(videoMsg);
            }
            else if (msg.Type.HasFlag(MessageType.Audio))
            {
                var voiceMsg = new AudioMessage(msg);
                viewModel = new AudioMessageViewModel(voiceMsg);
            }
            else if (msg.Type.HasFlag(MessageType.File))
            {
                var fileMsg = new FileMessage(msg);
                viewModel = new FileMessageViewModel(fileMsg);
            }
            else if (msg.Type.HasFlag(MessageType.Event))
            {
                viewModel = new EventMessageViewModel(msg);
            }
            else
            {
                // default 
                viewModel = new TextMessageViewModel(msg);
            }

            // Every branch assigns viewModel, so it is never null here. The options are set after
            // construction, so during its constructor the view model sees all three as false.
            viewModel.ShouldShowAvatar = shouldShowAvatar;
            viewModel.ShouldShowName = shouldShowName;
            viewModel.ShouldShowDate = shouldShowDate;

            return viewModel;
        }
    }
}
