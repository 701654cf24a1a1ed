/*
 * Carries a list of UserDevicesList entries and a string naming where a view was opened from. Both
 * stay publicly settable.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    public class DeviceLimitReachedMessage
    {
        public List<UserDevicesList> DeviceInfoList { get; set; }
        public string ViewOpenedFrom { get; set; }
        public DeviceLimitReachedMessage(List<UserDevicesList> deviceInfoList,string viewOpenedFrom)
        {
            DeviceInfoList = deviceInfoList;
            ViewOpenedFrom = viewOpenedFrom;
        }
    }
}
