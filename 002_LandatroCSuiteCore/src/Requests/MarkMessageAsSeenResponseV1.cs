/*
 * Reports whether marking messages as seen succeeded, with the array of message tokens concerned
 * and the device that receives the answer.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to MarkMessageAsSeenRequestV1.
    /// </summary>
    public class MarkMessageAsSeenResponseV1 : BaseResponse
    {
        public string[] MessageToken { get; set; }
        public string ReceiverDeviceId { get; set; }
        public bool Success { get; set; }
    }
}
