namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to AuthenticationRequestV1; Message explains a refusal.
    /// </summary>
    public class AuthenticationResponseV1 : BaseResponse
    {
        public string Message { get; set; }
    }
}
