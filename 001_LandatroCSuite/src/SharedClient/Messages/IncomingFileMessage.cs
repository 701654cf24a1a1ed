/*
 * Extends IncomingMessage with file metadata: file id, name, extension, size in bytes, resolution
 * and duration.
 */
using System;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class IncomingFileMessage : IncomingMessage
    {
        public string FileId { get; set; }

        public string FileName { get; set; }

        public string Extension { get; set; }

        public int Size { get; set; }  // bytes

        public FileResolution Resolution { get; set; }

        public int Duration { get; set; }

        /// <summary>
        /// This TrackId hides the base property of the same name; the constructor passes trackId to
        /// both, so they hold the same value.
        /// </summary>
        public string TrackId { get; private set; }

        /// <summary>
        /// The base call fixes IsReplyMsg to false and ReplyMessageToken to null, so a file message
        /// never carries reply data. The DateTime createdAt converts implicitly to DateTimeOffset:
        /// a Utc kind gets offset zero, while Local or Unspecified gets the local time zone offset.
        /// </summary>
        public IncomingFileMessage(string fileId, string fileName,
            string extention, int size, FileResolution resolution,
            int duration, string messageToken, string senderId, string receiverId, string senderDeviceId, string receiverDeviceId,
            string text, Core.Requests.MessageType messageType, string groupId, int vapourTime, DateTime createdAt, string trackId) 
            : base(messageToken, senderId, receiverId, senderDeviceId, receiverDeviceId, text, messageType, groupId, vapourTime, createdAt,trackId,false,null)
        {
            FileId = fileId;
            FileName = fileName;
            Extension = extention;
            Size = size;
            Resolution = resolution;
            Duration = duration;
            TrackId = trackId;
        }
    }
}
