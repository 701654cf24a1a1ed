using Realms;
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Upload or download queue entry of one file; FileId identifies the file.
    /// </summary>
    public class TransferHistory : RealmObject
    {
        [PrimaryKey]
        public string FileId { get; set; }

        public bool IsDownload { get; set; }

        public int _status { get; set; }

        public TransferStatus Status
        {
            get => (TransferStatus)_status;
            set => _status = (int)value;
        }

        public int CurrentSize { get; set; }

        public int Priority { get; set; }

        public double Progress { get; set; }
    }
}
