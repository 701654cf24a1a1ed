/*
 * Carries the DeviceInfo entries chosen for deletion, storing the caller's list reference without
 * copying.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class DeleteSelecetedDevices
    {
        public List<Models.DeviceInfo> Devices { get; private set; }

        public DeleteSelecetedDevices(List<Models.DeviceInfo> devices)
        {
            Devices = devices;
        }
    }
}
