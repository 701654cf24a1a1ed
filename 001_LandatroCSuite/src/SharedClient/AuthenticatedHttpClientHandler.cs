using System.Net.Http;

namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// Handler of the REST clients. The Refit interfaces name the Authorization scheme (Basic); the
    /// app keeps no credential for these calls, which come before or outside a chat session (the
    /// sign-in carries its password in the body), so requests go out as the interfaces build them.
    /// </summary>
    public class AuthenticatedHttpClientHandler : HttpClientHandler
    {
    }
}
