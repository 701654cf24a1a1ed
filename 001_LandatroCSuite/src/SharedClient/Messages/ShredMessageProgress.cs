/*
 * Reports shredding progress as a total count and a deleted count. Nothing ties deletedCount to
 * totalCount.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class ShredMessageProgress
    {
        public int TotalCount { get; private set; }

        public int DeletedCount { get; private set; }

        public ShredMessageProgress(int totalCount, int deletedCount)
        {
            TotalCount = totalCount;
            DeletedCount = deletedCount;
        }
    }
}
