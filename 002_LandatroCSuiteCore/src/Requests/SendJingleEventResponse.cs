namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to SendJingleEventRequestV1.
    /// </summary>
    public class SendJingleEventResponse : BaseResponse
    {
    }
}
