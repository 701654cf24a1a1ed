namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Time of the most recent remaining vapor message, as a raw long.
    /// </summary>
    public class RemainingVaporMessagesAvailable
    {
        public long RecentVaporMessageTime { get; private set; }

        public RemainingVaporMessagesAvailable(long recentVaporMessageTime)
        {
            RecentVaporMessageTime = recentVaporMessageTime;
        }
    }
}
