/*
 * Async contract that lists a user's devices by user id and tenant id, and deletes devices from a
 * RemoveDevice request, returning DevicesState results.
 */
using Landatro.CSuite.SharedClient.Messages;
using System.Threading.Tasks;
using System.Collections.Generic;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient
{
    public interface IDeviceDeletionService
    {
        Task<List<UserDevicesList>> GetUserDevicesList(string userId, int tenantId);
        Task<List<DevicesState>> DeleteUserDevices(RemoveDevice removeDeviceRequest);
    }
}
