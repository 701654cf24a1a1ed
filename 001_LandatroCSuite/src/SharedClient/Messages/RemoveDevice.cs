/*
 * Asks for devices to be removed from a user's account. It names the user, the active device id,
 * the list of device ids to remove and an integer tenant id, all fixed by the constructor.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class RemoveDevice
    {
        public string UserId { get; private set; }
        public string ActiveDeviceId { get; private set; }
        public List<string> RemoveDeviceIds { get; private set; }
        public int TenantId { get; private set; }

        public RemoveDevice(string userId, string activeDeviceId, List<string> removeDeviceIds, int tenantId)
        {
            UserId = userId;
            ActiveDeviceId = activeDeviceId;
            RemoveDeviceIds = removeDeviceIds;
            TenantId = tenantId;
        }
    }
}
