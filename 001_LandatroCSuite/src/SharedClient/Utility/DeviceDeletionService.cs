/*
 * Calls the device-list and device-removal endpoints through a Refit client and unwraps their JSON
 * envelopes into typed lists. GetUserDevicesList turns any failure, including a failed request,
 * into an empty list. DeleteUserDevices lets a failed request throw and returns an empty list only
 * when the reply is null or cannot be read.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Refit;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using System.Net.Http;
using Landatro.CSuite.Core.Requests;
using System.Threading.Tasks;
using System;

namespace Landatro.CSuite.SharedClient.Utility
{
    public class DeviceDeletionService : IDeviceDeletionService
    {
        IRefitUnauthenticateduserDeviceDeletionService serviceClient;
        public DeviceDeletionService(string url)
        {
            // Builds one Refit client over an HttpClient with a 30-second timeout and Newtonsoft
            // JSON serialization. url must be absolute, or new Uri throws.
            this.serviceClient = RestService.For<IRefitUnauthenticateduserDeviceDeletionService>(new HttpClient(new AuthenticatedHttpClientHandler())
            {
                BaseAddress = new Uri(url),
                Timeout = new TimeSpan(0, 0, 30)
            }, new RefitSettings(new NewtonsoftJsonContentSerializer())); ;
        }

        public async Task<List<UserDevicesList>> GetUserDevicesList(string userId, int tenantId)
        {
            try
            {
                JObject userDevicesJson = await serviceClient.GetUserDevicesList(userId, tenantId);
                // The list sits at result.items. If result is missing, root is null and the next
                // indexer throws, which the catch turns into an empty list.
                JToken root = userDevicesJson["result"];
                JToken docsToken = root["items"];
                if (docsToken != null)
                    return docsToken.ToObject<List<UserDevicesList>>();
            }
            catch (Exception ex)
            {

            }
            return new List<UserDevicesList>();
        }

        public async Task<List<DevicesState>> DeleteUserDevices(RemoveDevice removeDeviceRequest)
        {
            // The tenant for the query string comes from the request's own TenantId, converted to
            // text.
            JObject roamingsJson = await serviceClient.DeleteUserDevices(removeDeviceRequest, Convert.ToString(removeDeviceRequest.TenantId));

            if (roamingsJson != null)
            {
                try
                {
                    // Here the list is result itself rather than result.items. A missing result
                    // throws and is caught.
                    return roamingsJson["result"].ToObject<List<DevicesState>>();
                }
                catch (Exception ex)
                {

                }
            }
            return new List<DevicesState>();
        }
    }
}
