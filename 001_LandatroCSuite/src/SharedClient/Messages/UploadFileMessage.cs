/*
 * Names a file to upload by its path, together with a parent folder path, both read-only after
 * construction.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class UploadFileMessage
    {
       public string FolderParentPath { get; }
        public string FilePath { get; }

        public UploadFileMessage(string _folderParentPath, string _filePath)
        {
            this.FolderParentPath = _folderParentPath;
            this.FilePath = _filePath;
        }
    }
}
