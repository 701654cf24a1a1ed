namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    /// <summary>
    /// Asks for the details of the devices whose info is not stored yet.
    /// </summary>
    public class FetchDeviceInfo
    {
        public List<string> DeviceIds { get; private set; }

        public FetchDeviceInfo(List<string> deviceIds)
        {
            DeviceIds = deviceIds;
        }
    }
}
