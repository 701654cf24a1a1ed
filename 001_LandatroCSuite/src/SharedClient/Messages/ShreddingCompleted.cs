namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Shredding finished; the next run is scheduled after ShredTimeInterval days.
    /// </summary>
    public class ShreddingCompleted
    {
        public int ShredTimeInterval { get; private set; }

        public bool IsShreddingComplited { get; private set; }

        public ShreddingCompleted(int shredTimeInterval, bool isShreddingComplited)
        {
            ShredTimeInterval = shredTimeInterval;
            IsShreddingComplited = isShreddingComplited;
        }
    }
}
