/*
 * A FileMessage for a picture that also keeps a Resolution. Loading reads the thumbnail and the
 * resolution from the JSON in the message text. Serialize writes the same ImageMessageInfo shape
 * back, so the two must change together.
 */
using System;
using Newtonsoft.Json;
using MessageType = Landatro.CSuite.Core.Requests.MessageType;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// A file message whose text also carries the thumbnail and the resolution.
    /// </summary>
    public class ImageMessage : FileMessage
    {
        public Resolution Resolution { get; set; }

        /// <summary>
        /// Parameter order differs from FileMessage's: duration comes late here and moves into the
        /// base's order in the call below.
        /// </summary>
        public ImageMessage(string messageToken, DateTime date, string receiverId, string senderId, string senderName, string receiverName,
            string filename, string cloudFileName, string extension, int filesize, byte[] thumbnail, Resolution resolution, MessageStatus status,
            MessageType type, string trackId, int duration, int evaporateTime, bool isReplyMsg, string replyMsgToken, string groupId)
            : base(messageToken, date, receiverId, senderId, senderName, receiverName, filename, cloudFileName, extension, filesize, duration,
                  status, type, trackId, thumbnail, evaporateTime, isReplyMsg, replyMsgToken, groupId)
        {
            Resolution = resolution;
        }

        public ImageMessage(Message msg) : base(msg)
        {
            // msg.Text must hold the ImageMessageInfo JSON that Serialize writes.
            var info = JsonConvert.DeserializeObject<ImageMessageInfo>(msg.Text);
            // The thumbnail in the JSON wins, and the message's own thumbnail is the fallback.
            Thumbnail = info.Thumbnail ?? msg.Thumbnail;
            // A missing or empty resolution gives null rather than a Resolution built from an
            // empty string.
            Resolution = string.IsNullOrEmpty(info.Resolution) ? null : new Resolution(info.Resolution);
        }

        /// <summary>
        /// Declared with new, so this version runs only when called through an ImageMessage
        /// reference; through a FileMessage reference the base Serialize runs.
        /// </summary>
        public new Messages.Message Serialize()
        {
            var fileContent = JsonConvert.SerializeObject(new ImageMessageInfo
            {
                CloudName = CloudFileName,
                FileName = FileName,
                Size = FileSize,
                Extension = Extension,
                Thumbnail = Thumbnail,
                Resolution = Resolution?.ToString()
            });
            // The result is always marked Unsent, whatever status this message had.
            return new Messages.Message(MessageToken, Sender, Recipient, fileContent, Type, CreatedAt, TrackId, EvaporateTime, IsReplyMsg, ReplyMessageToken, GroupId, MessageStatus.Unsent);
        }
    }
}
