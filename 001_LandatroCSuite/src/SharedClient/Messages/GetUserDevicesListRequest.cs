/*
 * Asks for one user's device list, keyed by a user id and a tenant id. The tenant id is a string
 * here, while RemoveDevice holds it as an int.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class GetUserDevicesListRequest
    {
        public string UserId { get; private set; }
        public string TenantId { get; private set; }

        public GetUserDevicesListRequest(string userId, string tenantId)
        {
            UserId = userId;
            TenantId = tenantId;
        }
    }

}
