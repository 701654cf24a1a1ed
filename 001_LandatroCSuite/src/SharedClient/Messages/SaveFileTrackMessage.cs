/*
 * Carries a file track id, a sender id, a transaction type and a duration, with the duration held
 * as text.
 */
using System;
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Messages
{
   public class SaveFileTrackMessage
    {
        public string FileTrackId { get; private set; }

        public string SenderId { get; private set; }

        public string Duration { get; private set; }

        public TransactionType Type { get; private set; }

        public Guid GroupId { get; private set; }

        /// <summary>
        /// duration defaults to the text "0" when left out, and no check is made that a passed
        /// string is numeric.
        /// </summary>
        public SaveFileTrackMessage(string fileTrackId,string senderId,TransactionType type,string duration = "0")
        {
            this.FileTrackId = fileTrackId;
            this.SenderId = senderId;
            this.Duration = duration;
            this.Type = type;
        }
    }
}
