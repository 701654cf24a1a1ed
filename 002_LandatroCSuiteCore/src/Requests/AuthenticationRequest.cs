namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Sign-in of one device (the older form of AuthenticationRequestV1).
    /// </summary>
    public class AuthenticationRequest
    {
        public string UserId { get; set; }
        public string DeviceId { get; set; }
        public string Password { get; set; }
        public int TenantId { get; set; }
    }
}
