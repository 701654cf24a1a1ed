/*
 * Carries the parent path of updated file items in a public field that anyone can reassign.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class FileItemUpdated
    {
        public string UpdatedParentPath;

        public FileItemUpdated(string _updatedParentPath)
        {
            UpdatedParentPath = _updatedParentPath;
        }
    }
}
