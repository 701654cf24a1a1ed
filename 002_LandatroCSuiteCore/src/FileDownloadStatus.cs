/*
 * Download progress stage, numbered 0 to 5, with Not_started as the default.
 */
namespace Landatro.CSuite.Core
{
    public enum FileDownloadStatus
    {
        Not_started,

        Started,

        Progress,

        Completed,

        Failed,

        Deleted
    }
}
