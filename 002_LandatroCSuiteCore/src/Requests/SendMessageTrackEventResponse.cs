namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to a tracking event sent by the device.
    /// </summary>
    public class SendMessageTrackEventResponse : BaseResponse
    {

    }
}
