/*
 * Represents a chat message as carried by SendMessage, SaveMessage and SendBroadcastMessage, with
 * sender, receiver, text, type, timing, token, status, group, tracking and reply data.
 */
using System;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class Message
    {
        /// <summary>
        /// Optional arguments default to a non-reply message, no group and MessageStatus.Unsent;
        /// vapourInterval is stored as EvaporateTime.
        /// </summary>
        public Message(string messageToken, string senderId, string receiverId, string text, Core.Requests.MessageType type, DateTimeOffset createdTime, string trackId, long vapourInterval,
            bool isReplyMsg = false,
            string replyMsgToken = null,string groupID = null, MessageStatus status = MessageStatus.Unsent)
        {
            SenderId = senderId;
            ReceiverId = receiverId;
            Text = text;
            Type = type;
            CreatedAt = createdTime;
            EvaporateTime = vapourInterval;
            MessageToken = messageToken;
            MessageStatus = status;
            GroupId = groupID;
            TrackId = trackId;
            IsReplyMsg = isReplyMsg;
            ReplyMessageToken = replyMsgToken;
        }

        public string SenderId { get; private set; }

        public string ReceiverId { get; private set; }

        public string Text { get; private set; }

        public MessageType Type { get; private set; }

        /// <summary>
        /// From here on, timing, token, status, tracking and reply properties have public setters
        /// and may change after construction; sender, receiver, text, type and group stay fixed.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        public long EvaporateTime { get; set; }

        public string MessageToken { get; set; }

        public MessageStatus MessageStatus { get; set; }

        public string GroupId { get; private set; }

        public string TrackId { get; set; }

        public bool IsReplyMsg { get; set; }

        public string ReplyMessageToken { get; set; }


    }
}
