/*
 * Carries the time value of a newly added vapor message as a long, set once.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class NewVaporMessageAdded
    {
        public long NewVaporMessageTime { get; private set; }

        public NewVaporMessageAdded(long newVaporMessageTime)
        {
            NewVaporMessageTime = newVaporMessageTime;
        }
    }
}
