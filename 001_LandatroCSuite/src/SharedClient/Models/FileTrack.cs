/*
 * Holds one file-tracking record as a Realm-persisted object, keyed by a fresh GUID string. The
 * group and the transaction type are stored as raw string and int fields, with typed wrapper
 * properties that convert on each read and write.
 */
using System;
using Realms;
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Models
{
    [Preserve(AllMembers = true)]
    public class FileTrack : RealmObject
    {
        [Preserve, PrimaryKey]
        public string Id { get; set; } = Guid.NewGuid().ToString();

        [Preserve]
        public string FileTrackId { get; set; }

        [Preserve]
        public string SenderId { get; set; }

        [Preserve]
        public string ReceiverId { get; set; }

        [Preserve]
        public string _groupId { get; set; }
        public Guid GroupId
        {
            get
            {
                // An unset or empty string reads as Guid.Empty, and any other text that is not a
                // GUID makes Guid.Parse throw.
                if (!string.IsNullOrEmpty(_groupId))
                    return Guid.Parse(_groupId);
                else
                    return Guid.Empty;
            }
            set { _groupId = value.ToString(); }
        }

        [Preserve]
        public string SenderName { get; set; }

        [Preserve]
        public string ReceiverName { get; set; }

        [Preserve]
        public string Duration { get; set; }

        [Preserve]
        public DateTimeOffset UpdatedDate { get; set; }

        [Preserve]
        public int _transactionType { get; set; }
        public TransactionType Type
        {
            get
            {
                // There is no range check, so an int outside the enum's defined values is returned
                // as-is.
                return (TransactionType)_transactionType;
            }

            set
            {
                _transactionType = (int)value;
            }
        }

        [Preserve]
        public bool IsSent { get; set; }

        [Preserve]
        public string MessageToken { get; set; }
    }
}
