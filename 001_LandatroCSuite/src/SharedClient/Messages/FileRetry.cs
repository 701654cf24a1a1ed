/*
 * Names a file item to retry and states whether the retry concerns an upload.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class FileRetry
    {
        public string FileItemId { get; }
        public bool IsUpload { get; }

        public FileRetry(string fileItemId, bool isUpload)
        {
            this.FileItemId = fileItemId;
            this.IsUpload = isUpload;
        }
    }
}
