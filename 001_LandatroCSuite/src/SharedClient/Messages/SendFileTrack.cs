/*
 * Carries a file track id, a sender id, a transaction type and a duration as text. Its members and
 * constructor match SaveFileTrackMessage one for one.
 */
using Landatro.CSuite.Core.Entities;
using System;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendFileTrack
    {
        public string FileTrackId { get; private set; }

        public string SenderId { get; private set; }

        public string Duration { get; private set; }

        public TransactionType Type { get; private set; }

        public Guid GroupId { get; private set; }

        /// <summary>
        /// duration defaults to the text "0" and is stored without any numeric check.
        /// </summary>
        public SendFileTrack(string fileTrackId, string senderId, TransactionType type, string duration = "0")
        {
            this.FileTrackId = fileTrackId;
            this.SenderId = senderId;
            this.Duration = duration;
            this.Type = type;
        }
    }
}
