/*
 * Names a folder to create by its parent path and its own name, both set once in the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class CreateFolder
    {
        public string FolderParentPath { get; }

        public string FolderName { get; }

        public CreateFolder(string _folderParentPath, string _folderName)
        {
            FolderParentPath = _folderParentPath;
            FolderName = _folderName;
        }
    }
}
