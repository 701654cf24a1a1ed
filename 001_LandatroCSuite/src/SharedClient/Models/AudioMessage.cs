/*
 * A FileMessage for a recording that adds no state of its own. Both constructors only pass values
 * on to FileMessage. Unlike ImageMessage and VideoMessage, the Message constructor does not read
 * msg.Text.
 */
using System;
using MessageType = Landatro.CSuite.Core.Requests.MessageType;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// A file message for a recording; its duration travels in the message, not in the text.
    /// </summary>
    public class AudioMessage : FileMessage
    {
        /// <summary>
        /// Takes duration before filesize, but FileMessage takes filesize first. The base call
        /// swaps them back, so keep that order if the parameters change.
        /// </summary>
        public AudioMessage(string messageToken, DateTime date, string receiverId, string senderId, string senderName, string receiverName,
            string filename, string cloudFileName, string extension, int duration, int filesize, byte[] thumbnail, Resolution resolution,
            MessageStatus status, MessageType type, string trackId, int evaporateTime, bool isReplyMsg, string replyMsgToken, string groupId)
            : base(messageToken, date, receiverId, senderId, senderName, receiverName, filename, cloudFileName, extension, filesize, duration,
                  status, type, trackId, thumbnail, evaporateTime, isReplyMsg, replyMsgToken, groupId)
        {
        }

        /// <summary>
        /// Everything, duration included, comes from the base constructor reading msg.
        /// </summary>
        public AudioMessage(Message msg) : base(msg)
        {
        }
    }
}
