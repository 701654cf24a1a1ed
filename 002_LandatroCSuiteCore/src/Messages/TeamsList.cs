using System.Collections.Generic;
using ESS.ServerClient.Core.Requests;

namespace Landatro.CSuite.Core.Messages
{
    /// <summary>
    /// The teams found for an address; empty when there are none or the lookup failed.
    /// </summary>
    public class TeamsList
    {
        public List<TenantInfo> TenantInfo { get; private set; }

        public TeamsList(List<TenantInfo> tenantInfo)
        {
            TenantInfo = tenantInfo;
        }
    }
}
