namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to GetMyAccountInfoRequest; the account info itself comes as an IncomingServerEvent.
    /// </summary>
    public class GetMyAccountInfoResponse : BaseResponse
    {
    }
}
