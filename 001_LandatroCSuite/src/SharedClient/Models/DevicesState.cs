namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Pairs a device with the action currently running on it.
    /// </summary>
    public class DevicesState
    {
        #region Properties

        /// <summary>

        /// Unique id to device.

        /// </summary>

        public string DeviceId { get; set; }

        /// <summary>

        /// DeviceActionState is to find which action is happening in the device.

        /// </summary>       

        public DeviceActionState Status { get; set; }
        #endregion
    }
}
