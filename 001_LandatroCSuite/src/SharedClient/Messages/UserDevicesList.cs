/*
 * Describes one device entry: tenant id, device id and name, version, platform and user id. All
 * are publicly settable, and there is no constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using Landatro.CSuite.SharedClient.Messages;

    public class UserDevicesList
    {
        public int TenantId { get; set; }
        public string DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string Version { get; set; }
        public Platform Type { get; set; }
        public string UserId { get; set; }
    }


}
