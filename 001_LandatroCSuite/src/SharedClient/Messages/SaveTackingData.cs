/*
 * Defines three messages about tracked transactions. SaveTackingData carries a full tracking
 * record with an event id, a creation time and a sent flag. SendTrackEventAck carries only an
 * event id. TrackingMessageInfo carries the record's core fields plus a receiver name.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System;

    using Landatro.CSuite.Core.Entities;

    public class SaveTackingData
    {
        public string TrackId { get; private set; }
        public string SenderUserId { get; private set; }
        public string ReceiverUserId { get; private set; }
        public string GroupId { get; private set; }
        public double Duration { get; private set; }
        public TransactionType Type { get; private set; }
        public string EventId { get; private set; }
        public DateTimeOffset CreatedTime { get; private set; }
        public bool IsSent { get; private set; }
        /// <summary>
        /// isSent defaults to true when left out. Duration is a double here, unlike the text
        /// duration used by SaveFileTrackMessage and SendFileTrack.
        /// </summary>
        public SaveTackingData(string trackId, string senderId, string receiverId, string groupId, double duration,
            TransactionType tranType, string eventId, DateTimeOffset createdTime, bool isSent =true)
        {
            TrackId = trackId;
            SenderUserId = senderId;
            ReceiverUserId = receiverId;
            GroupId = groupId;
            Duration = duration;
            Type = tranType;
            EventId = eventId;
            CreatedTime = createdTime;
            IsSent = isSent;
        }
    }

    /// <summary>
    /// Holds only an event id, set once by the constructor.
    /// </summary>
    public class SendTrackEventAck
    {
        public string EventId { get; private set; }
        public SendTrackEventAck(string eventId)
        {
            EventId = eventId;
        }
    }

    public class TrackingMessageInfo
    {
        public string TrackId { get; private set; }
        public string SenderUserId { get; private set; }
        public string ReceiverUserId { get; private set; }
        public string GroupId { get; private set; }
        public double Duration { get; private set; }
        public TransactionType Type { get; private set; }

        public string ReciverName { get; private set; }
        /// <summary>
        /// TransactionType returns Type, so both names read the same value.
        /// </summary>
        public TransactionType TransactionType => Type;
        public Models.CSuiteType CSuiteType { get; private set; }
        /// <summary>
        /// Takes the same leading arguments as SaveTackingData, but ends with the receiver's name
        /// instead of an event id, a time and a sent flag.
        /// </summary>
        public TrackingMessageInfo(string trackId, string senderId, string receiverId, string groupId, double duration,
            TransactionType tranType, string receiverName)
        {
            TrackId = trackId;
            SenderUserId = senderId;
            ReceiverUserId = receiverId;
            GroupId = groupId;
            Duration = duration;
            Type = tranType;
            ReciverName = receiverName;
        }
    }
}
