namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Tells file listeners that files under a folder were deleted.
    /// </summary>
    public class FolderDelete
    {
        public string FolderPath { get; private set; }

        public FolderDelete(string folderPath)
        {
            FolderPath = folderPath;
        }
    }
}
