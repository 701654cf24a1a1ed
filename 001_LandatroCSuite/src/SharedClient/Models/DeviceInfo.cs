using System;
using Realms;
using Landatro.CSuite.Core.Enums;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Stored details of one of the account's own devices, shown on the devices screen.
    /// </summary>
    public class DeviceInfo : RealmObject
    {
        [PrimaryKey]
        public string DeviceId { get; set; }

        public string UserId { get; set; }

        public string DeviceName { get; set; }

        public string Model { get; set; }

        public string OSVersion { get; set; }

        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// Platform stored as its int.
        /// </summary>
        public int _platform { get; set; }

        public Platform Platform
        {
            get => (Platform)_platform;
            set => _platform = (int)value;
        }
    }
}
