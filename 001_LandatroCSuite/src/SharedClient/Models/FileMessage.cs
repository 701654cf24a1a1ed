/*
 * Wraps a chat Message that carries a file, and converts between the two forms. One constructor
 * takes the file's fields directly, and Serialize then packs the cloud name, file name, size and
 * extension into a JSON Text on a new unsent Message. The other constructor takes a received
 * Message, copies its header fields and unpacks that JSON. Only instances built from a Message
 * keep it in the message field, which IsDelivered and ConversationId read.
 */
using System;
using Landatro.CSuite.SharedClient.Messages;
using Newtonsoft.Json;
using Realms;
using Landatro.CSuite.SharedClient.Models;
using MessageType = Landatro.CSuite.Core.Requests.MessageType;

namespace Landatro.CSuite.SharedClient.Models
{
    public class FileMessage : IMessage
    {

        /// <summary>
        /// Set only by the Message constructor; on instances built otherwise it stays null, and
        /// reading Message gives null.
        /// </summary>
        private Message message;

        public Message Message
        {
            get
            {
                return message;
            }
        }

        public string Sender { get; set; }

        public string Text { get; set; } //this will contain the cload fileName,...others

        public byte[] Thumbnail { get; set; }

        public long EvaporateTime { get; set; }

        public MessageStatus Status { get; set; }

        public MessageType Type { get; set; }

        /// <summary>
        /// Reads the wrapped message, so it throws NullReferenceException unless this object was
        /// built from a Message.
        /// </summary>
        public bool IsDelivered => message.IsDelivered;

        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset DeliveredAt { get; set; }
        public DateTimeOffset SeenAt { get; set; }

        public string Recipient { get; set; }
        public string MessageToken { get; set; }
        /// <summary>
        /// Unique identifier for the conversation to which this message belongs
        /// </summary>
        public string ConversationId => message.ConversationId;
        public string RecipientName { get; set; }
        public DateTimeOffset VapourDate { get; set; }

        /// <summary>
        /// if this message has been tagged as for inclusion in pix messages collection
        /// </summary>
        public bool IsTagged { get; set; }
        public string SenderPhoto { get; set; }
        public string SenderName { get; set; }

        /// <summary>
        /// individual means groupId is not set or = ""
        /// </summary>
        public string GroupId { get; set; }
        /// <summary>
        /// for unique file identification in downloads
        /// </summary>
        public string TrackId { get; set; }

        public bool IsReplyMsg { get; set; }
        public string ReplyMessageToken { get; set; }

        public string FileName { get; set; }
        public string Extension { get; set; }
        public int Duration { get; set; }
        public int FileSize { get; set; }

        public FileMessage()
        {

        }

        /// <summary>
        /// The date converts implicitly to DateTimeOffset, so a DateTime with Kind Unspecified is
        /// taken as local time.
        /// </summary>
        public FileMessage(string messageToken, DateTime date, string receiverId, string senderId, string senderName, string receiverName, 
            string filename, string cloudFileName, string extension, int filesize, int duration, MessageStatus status, MessageType type,
            string trackId, byte[] thumbnail = null, long evaporateTime = 0, bool isReplyMsg = false, string replyMsgToken = null, string groupId = "")
        {
            MessageToken = messageToken;
            CreatedAt = date;
            Recipient = receiverId;
            Sender = senderId;
            RecipientName = receiverName;
            FileName = filename;
            Extension = extension;
            FileSize = filesize;
            Duration = duration;
            Status = status;
            Type = type;
            Thumbnail = thumbnail;
            EvaporateTime = evaporateTime;
            GroupId = groupId;
            // CloudFileName has to be set before the next line because Text is copied from it;
            // swapping the two would leave Text null.
            CloudFileName = cloudFileName;
            Text = GetFileString();
            TrackId = trackId;
            IsReplyMsg = isReplyMsg;
            ReplyMessageToken = replyMsgToken;
        }

        /// <summary>
        /// Duration, Thumbnail and RecipientName are not carried, and the result's status is always
        /// Unsent whatever Status holds. The JSON built here is what the Message constructor parses
        /// back from Text.
        /// </summary>
        public Messages.Message Serialize()
        {
            var fileContent = 
                JsonConvert.SerializeObject(
                    new FileMessageInfo
                    {
                        CloudName = CloudFileName,
                        FileName = FileName,
                        Size = FileSize,
                        Extension = Extension
                    });

            var msg =  new Messages.Message(MessageToken, Sender, Recipient, fileContent, Type, CreatedAt, TrackId, EvaporateTime, IsReplyMsg, ReplyMessageToken, GroupId, MessageStatus.Unsent);

            return msg;
        }

        /// <summary>
        /// msg.Text must hold the JSON that Serialize writes; after it is parsed, Text is replaced
        /// by the cloud file name, so the JSON is not kept here.
        /// </summary>
        public FileMessage(Message msg)
        {
            message = msg;
            MessageToken = msg.MessageToken;
            CreatedAt = msg.CreatedAt;
            Recipient = msg.Recipient;
            Sender = msg.Sender;
            RecipientName = msg.RecipientName;
            Duration = msg.Duration;
            Status = msg.Status;
            Type = msg.Type;
            Thumbnail = msg.Thumbnail;
            EvaporateTime = msg.EvaporateTime;
            GroupId = msg.GroupId;
            TrackId = msg.TrackId; //group and individual chat have different trackIds
            // A Text of JSON null yields a null result, and the reads below then throw
            // NullReferenceException.
            var fileMessage = JsonConvert.DeserializeObject<FileMessageInfo>(msg.Text);
            FileName = fileMessage.FileName;
            FileSize = fileMessage.Size;
            CloudFileName = fileMessage.CloudName;
         
            Extension = fileMessage.Extension;

            Text = GetFileString();
            IsReplyMsg = msg.IsReplyMsg;
            ReplyMessageToken = msg.ReplyMessageToken;
        }

        public string GetFileString()
        {
            return CloudFileName;

        }

        public string CloudFileName { get; set; } //including extension

        /// <summary>
        /// base is object, so the result is the cloud name followed by the type's full name; for
        /// example "a.jpg" gives "a.jpgLandatro.CSuite.SharedClient.Models.FileMessage".
        /// </summary>
        public override string ToString()
        {
            return GetFileString() + base.ToString();
        }
    }
}
