/*
 * Links a tracked file to its sender, receiver, optional group, a duration and the kind of action
 * taken on it.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class FileTrackInfo
    {
        public string TrackId { get; set; }
        public string SenderUserId { get; set; }
        public string ReceiverUserId { get; set; }
        public String GroupId { get; set; }

        public double Duration { get; set; }

        /// <summary>
        /// Reads as TransactionType.None (0) until set.
        /// </summary>
        public TransactionType Type { get; set; }
    }
}
