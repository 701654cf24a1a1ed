namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to RemoveUserDeviceRequest.
    /// </summary>
    public class RemoveUserDeviceResponse : BaseResponse
    {
        public string RemovedDeviceId { get; set; }
    }
}
