/*
 * Carries the time of the most recent remaining vapor message. An explicit 0 passed to the long
 * constructor looks the same as the parameterless form, since both leave the value at 0.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class RemainingVaporMessagesAvailable
    {
        public long RecentVaporMessageTime { get; private set; }

        /// <summary>
        /// No timed messages remain; the time stays 0.
        /// </summary>
        public RemainingVaporMessagesAvailable()
        {
        }

        public RemainingVaporMessagesAvailable(long recentVaporMessageTime)
        {
            RecentVaporMessageTime = recentVaporMessageTime;
        }
    }
}
