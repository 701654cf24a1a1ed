/*
 * Carries one selected folder path, set once by the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class FolderSelection
    {
        public string FolderPath { get; }

        public FolderSelection(string _folderPath)
        {
            FolderPath = _folderPath;
        }
    }
}
