/*
 * Holds one chat message as a locally stored Realm object, with sender and recipient ids and
 * names, text, an optional thumbnail and file details, timing fields, group and reply links, and a
 * deleted flag. Status and type are stored as ints and read through enum wrappers, and ToString
 * renders the whole object as JSON.
 */
using System;
using System.Net.Http;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Extensions;
using Landatro.CSuite.SharedClient.Services;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using Realms;
using GalaSoft.MvvmLight.Ioc;

namespace Landatro.CSuite.SharedClient.Models
{
    [Preserve(AllMembers = true)]
    public class Message : RealmObject, IMessage
    {
        [Preserve]
        public Message()
        {
        }

        /// <summary>
        /// Sets only the recipient name and text, and stamps CreatedAt with the current UTC time;
        /// Sender, Recipient, Type and Status keep their defaults (null or 0).
        /// </summary>
        public Message(string recipientName, string text)
        {
            RecipientName = recipientName;
            Text = text;
            CreatedAt = DateTimeOffset.UtcNow;
            MessageToken = Guid.Empty.ToString();
            TrackId = Guid.Empty.ToString();
        }

        /// <summary>
        /// Copies every argument straight into its property; note receiverId comes before senderId
        /// and sendername before receivername, so callers must keep that order. Omitted trailing
        /// arguments give a Text message with EvaporateTime 0, GroupId "" and no reply or deletion.
        /// </summary>
        public Message(string messageToken
        , DateTimeOffset date
        , string receiverId
        , string senderId
        , string sendername
        , string receivername
        , string text
        , byte[] thumbnail
        , string fileName
        , string extension
        , int fileSize
        , int duration
        , MessageStatus status
        , string trackId
        , MessageType type = MessageType.Text
        , int evaporateTime = 0
        , string groupId = ""
        , bool isReplyMsg = false
        , string replyMsgToken = null
        , bool isMessageDeleted = false)
        {
            Recipient = receiverId;
            Sender = senderId;
            Text = text;
            Thumbnail = thumbnail;
            MessageToken = messageToken;
            CreatedAt = date;
            Type = type;
            Status = status;
            EvaporateTime = evaporateTime;
            SenderName = sendername;
            RecipientName = receivername;
            FileName = fileName;
            FileSize = fileSize;
            Duration = duration;
            Extension = extension;
            TrackId = trackId;
            GroupId = groupId;
            IsReplyMsg = isReplyMsg;
            ReplyMessageToken = replyMsgToken;
            IsMessageDeleted = isMessageDeleted;
        }

        #region CommonProperties

        [Preserve]
        public string Sender { get; set; }

        [Preserve]
        public string Text { get; set; }

        [Preserve]
        public byte[] Thumbnail { get; set; }

        [Preserve]
        public long EvaporateTime { get; set; }

        /// <summary>
        /// Indexed int that stores the status; Status converts to and from it, so queries that
        /// filter on status must compare this field against the cast enum value.
        /// </summary>
        [Indexed]
        [Preserve]
        public int _status { get; set; }

        public MessageStatus Status
        {
            get => (MessageStatus)_status;
            set => _status = (int)value;
        }

        [Preserve]
        public int _type { get; set; }

        public MessageType Type
        {
            get => (MessageType)_type;
            set => _type = (int)value;
        }

        /// <summary>
        /// True only when Status is exactly Delivered; every other status value gives false.
        /// </summary>
        public bool IsDelivered => Status == MessageStatus.Delivered;
        

        [Preserve]
        public DateTimeOffset CreatedAt { get; set; }

        [Preserve]
        public DateTimeOffset DeliveredAt { get; set; }

        [Preserve]
        public DateTimeOffset SeenAt { get; set; }

        [Indexed]
        [Preserve]
        public string Recipient { get; set; }

        /// <summary>
        /// Primary key of the stored message, so each stored message needs its own token.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string MessageToken { get; set; }

        /// <summary>
        /// Joins the two ids with no separator and is not stored: Sender "a" with Recipient "b"
        /// gives "ab", while the reply from "b" to "a" gives "ba", so the two directions yield
        /// different values.
        /// </summary>
        [Ignored] public string ConversationId => Sender + Recipient;

        #endregion

        #region ThanOs

        [Preserve]
        public string RecipientName { get; set; }

        [Preserve]
        public DateTimeOffset VapourDate { get; set; }

        [Preserve]
        public bool IsTagged{ get; set; }

        /// <summary>
        /// Not persisted, so it is lost whenever the message is read back from the store.
        /// </summary>
        [Ignored] public string SenderPhoto{ get; set;}
        
        [Preserve]
        public string SenderName { get; set; }

        [Indexed]
        [Preserve]
        public string GroupId { get; set; }

        #endregion

        #region File

        [Preserve]
		public string FileName { get; set; }

        [Preserve]
		public string Extension { get; set; }
        
        [Preserve]
		public int Duration { get; set; }

		[Preserve]
		public int FileSize { get; set; }

		[Preserve]
		public string TrackId { get; set; }

		#endregion

        #region Reply Messages

        [Preserve]
        public bool IsReplyMsg { get; set; }

        [Preserve]
        public string ReplyMessageToken { get; set; }

        #endregion

        /// <summary>
        /// Json.NET writes all public readable properties, including computed ones such as
        /// IsDelivered and ConversationId, and encodes Thumbnail bytes as a base64 string.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        [Preserve]
        public bool IsMessageDeleted { get; set; }
    }
}
