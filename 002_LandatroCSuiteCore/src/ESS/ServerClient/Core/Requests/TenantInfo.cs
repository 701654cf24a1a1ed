namespace ESS.ServerClient.Core.Requests
{
    /// <summary>
    /// One team (tenant) an e-mail address belongs to, as the tenant lookup returns it.
    /// </summary>
    public class TenantInfo
    {
        public int TenantId { get; set; }

        public string TenantName { get; set; }
    }
}
