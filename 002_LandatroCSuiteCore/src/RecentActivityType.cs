namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Kinds of recent activity.
    /// </summary>
    public enum RecentActivityType
    {
        Message
    }
}
