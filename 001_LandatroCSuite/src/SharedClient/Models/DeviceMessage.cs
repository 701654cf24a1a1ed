using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Delivery state of one message on one device. Id is the device id followed by the message
    /// token, so each (device, message) pair holds one row.
    /// </summary>
    public class DeviceMessage : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string DeviceId { get; set; }

        [Indexed]
        public string MessageToken { get; set; }

        /// <summary>
        /// MessageStatus stored as its int, so queries filter on it.
        /// </summary>
        [Indexed]
        public int _status { get; set; }
    }
}
