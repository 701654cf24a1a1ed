namespace Landatro.CSuite.SharedClient.Messages
{
    using Landatro.CSuite.Core;

    /// <summary>
    /// Tells recents listeners that the entry of a user (or group) changed, and how.
    /// </summary>
    public class RecentsUpdated
    {
        public string UserName { get; private set; }

        public RecentActivityType RecentActivityType { get; private set; }

        public RecentsUpdated(string userName, RecentActivityType recentActivityType)
        {
            UserName = userName;
            RecentActivityType = recentActivityType;
        }
    }
}
