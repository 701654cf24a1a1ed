/*
 * States a message passes through, covering sending, file upload and download, delivery and seen
 * acknowledgements. Values count up from Unsent at 0 to Local at 20, so inserting a member
 * renumbers every member after it.
 */
namespace Landatro.CSuite.SharedClient
{
    public enum MessageStatus
    {
        Unsent,
        FileWaitingToUpload,
        FileUploading,
        FileUploadFailed,
        FileUploaded,
        Sent,
        Delivered,
        Received,
        FileWaitingToDownload,
        FileDownloading,
        FileDownloadFailed,
        FileDownloaded,
        SeenAckFail,
        Seen,
        FailedSend,
        PendingSend,
        Saved,
        Opened,
        OpenedWaitingResponse,
        OpenedAndRequestPending,
        Local
    }
}
