/*
 * Describes a message arriving from another user or device: the sending and receiving users and
 * devices, the text, type, group, timing, tracking and reply link. All properties have private
 * setters and get their values only from the constructor, and IncomingFileMessage derives from it.
 */
using System;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class IncomingMessage
    {
        public string ToUserId { get; private set; }

        public string FromUserId { get; private set; }

        public string FromDeviceId { get; private set; }

        public string Text { get; private set; }

        public MessageType MessageType { get; private set; }

        public string GroupId { get; private set; }

        /// <summary>
        /// Holds the vapourTime argument; the int widens to long without loss.
        /// </summary>
        public long EvaporateTime { get; private set; }

        public DateTimeOffset CreatedAt { get; private set; }

        public string MessageToken { get; private set; }

        public string ReceiverDeviceId { get; private set; } // will be set when user receives message in his local client

        public string TrackId { get; private set; } // optional. used to track the message on other side during broadcast.

        public bool IsReplyMsg { get; private set; }

        public string ReplyMessageToken { get; private set; }

        /// <summary>
        /// Parameters come sender first, receiver second, and the body maps receiverId to ToUserId
        /// and senderId to FromUserId, so swapped arguments at a call site would silently reverse
        /// the direction. isReplyMsg and replyMsgToken default to false and null.
        /// </summary>
        public IncomingMessage(string messageToken, 
            string senderId, 
            string receiverId, 
            string senderDeviceId, 
            string receiverDeviceId, 
            string text, 
            MessageType messageType, 
            string groupId, 
            int vapourTime, 
            DateTimeOffset createdAt,
            string trackId,
            bool isReplyMsg = false,
            string replyMsgToken = null)
        {
            ToUserId = receiverId;
            FromUserId = senderId;
            FromDeviceId = senderDeviceId;
            Text = text;
            MessageType = messageType;
            GroupId = groupId;
            EvaporateTime = vapourTime;
            CreatedAt = createdAt;
            MessageToken = messageToken;
            ReceiverDeviceId = receiverDeviceId;
            TrackId = trackId;
            IsReplyMsg = isReplyMsg;
            ReplyMessageToken = replyMsgToken;
        }
    }
}
