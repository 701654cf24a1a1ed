namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Asks for the account's settings (voice, storage, devices).
    /// </summary>
    public class GetMyAccountInfoRequest : BaseRequest
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
    }
}
