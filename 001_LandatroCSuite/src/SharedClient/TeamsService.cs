using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Refit;

namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// Looks up the teams (tenants) of an e-mail address on the REST service at the given URL.
    /// </summary>
    public class TeamsService : ITeamsService
    {
        IRefitTeamsService serviceClient;

        public TeamsService(string url)
        {
            this.serviceClient = RestService.For<IRefitTeamsService>(new HttpClient(new AuthenticatedHttpClientHandler())
            {
                BaseAddress = new Uri(url),
                Timeout = new TimeSpan(0, 0, 30)
            }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }

        /// <summary>
        /// The tenants come as the list "result.items".
        /// </summary>
        public async Task<List<ESS.ServerClient.Core.Requests.TenantInfo>> GetAllTenantsByEmailId(string emailId)
        {
            JObject tenantsJson = await serviceClient.GetAllTenantsByEmailId(emailId);
            return tenantsJson["result"]["items"].ToObject<List<ESS.ServerClient.Core.Requests.TenantInfo>>();
        }
    }
}
