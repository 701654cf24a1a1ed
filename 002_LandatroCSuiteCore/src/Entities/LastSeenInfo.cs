/*
 * The last-seen time and online flag of one device of a user.
 */
namespace Landatro.CSuite.Core.Entities
{
    public class LastSeenInfo
    {
        public string UserId { get; set; }
        public string DeviceId { get; set; }
        public long LastSeenTime { get; set; }
        public bool IsOnline { get; set; }
    }
}
