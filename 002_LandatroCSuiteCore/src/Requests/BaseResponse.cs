namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Base of the chat server's answers; Error is Success when the request went through.
    /// </summary>
    public class BaseResponse
    {
        public Errors Error { get; set; }
    }
}
