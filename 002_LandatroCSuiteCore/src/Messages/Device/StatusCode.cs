/*
 * Device registration outcomes, numbered 0 to 5, with None as the default.
 */
namespace Landatro.CSuite.Core.Messages.Device
{
    public enum StatusCode
    {
        None,

        NewDeviceAdded,

        DeviceRemoved,

        DeviceExist,

        Failed,

        DevicesLimitReached
    }
}
