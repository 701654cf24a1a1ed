/*
 * Where a file is and how far its transfer has gone, numbered 0 to 11.
 */
namespace Landatro.CSuite.Core
{
    public enum FileStatus
    {
        Cloud,

        Local,

        UploadQueue,

        DownloadQueue,

        Downloading,

        Uploading,

        Uploaded,

        Downloaded,

        Failed,

        Complete,

        Pending,

        Normal,

        /// <summary>
        /// OnCloud and NotDownloaded both equal Cloud (0), Queued equals UploadQueue (2) and
        /// Completed equals Complete (9).
        /// </summary>
        OnCloud = Cloud,

        NotDownloaded = Cloud,

        Queued = UploadQueue,

        Completed = Complete
    }
}
