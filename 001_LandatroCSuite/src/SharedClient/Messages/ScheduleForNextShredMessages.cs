namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Schedules the next shredding run after ShredInterval days.
    /// </summary>
    public class ScheduleForNextShredMessages
    {
        public int ShredInterval { get; private set; }

        public ScheduleForNextShredMessages(int shredInterval)
        {
            ShredInterval = shredInterval;
        }
    }
}
