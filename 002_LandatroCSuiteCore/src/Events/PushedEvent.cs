namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// Base of everything the chat server pushes to a device; CreatedAt is in UTC ticks.
    /// </summary>
    public class PushedEvent
    {
        public long CreatedAt { get; set; }
    }
}
