/*
 * Describes one file download: the account, the FileItem model, the blob name, the destination
 * path, the size and whether to decrypt. All six are read-only after construction.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using Landatro.CSuite.SharedClient.Models;

    public class DownloadIncommingFile
    {
        public string Account { get; }
        public FileItem FileItem { get; } 
        public string BlobName { get; }
        public int Size { get; }
        public bool Decrypt { get; }
        public string DestinationPath { get; }

        /// <summary>
        /// Decrypt defaults to true when left out. The constructor takes destinationPath before
        /// size, which is the reverse of the property order.
        /// </summary>
        public DownloadIncommingFile(string _account, FileItem _fileitem, string blobName, string destinationPath,
            int size, bool decrypt = true)
        {
            this.Account = _account;
            this.FileItem = _fileitem;
            BlobName = blobName;
            DestinationPath = destinationPath;
            Size = size;
            Decrypt = decrypt;
        }
    }
}
