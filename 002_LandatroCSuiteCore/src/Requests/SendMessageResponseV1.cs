namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to SendMessageRequestV2 for the message MessageToken.
    /// </summary>
    public class SendMessageResponseV1 : BaseResponse
    {
        public string MessageToken { get; set; }
        public string ReceiverDeviceId { get; set; }
    }
}
