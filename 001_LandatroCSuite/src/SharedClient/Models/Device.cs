using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// A device of a user (own or friend) that messages are fanned out to.
    /// </summary>
    public class Device : RealmObject
    {
        [PrimaryKey]
        public string DeviceId { get; set; }

        [Indexed]
        public string UserId { get; set; }
    }
}
