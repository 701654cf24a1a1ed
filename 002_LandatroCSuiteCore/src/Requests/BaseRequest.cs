namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Base of everything a device sends to the chat server.
    /// </summary>
    public class BaseRequest
    {
        public int TenantId { get; set; }
    }
}
