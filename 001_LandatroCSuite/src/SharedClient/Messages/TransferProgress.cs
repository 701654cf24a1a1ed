/*
 * Reports the progress of one file transfer for an account as a double; the constructor imposes no
 * range on it.
 */
using System;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class TransferProgress
    {
        public string Account { get; }
        public string FileId { get; }
        public double Progress { get; }

        public TransferProgress(string _account, string _fileId, double _progress)
        {
            Account = _account;
            FileId = _fileId;
            Progress = _progress;
        }
    }
}
