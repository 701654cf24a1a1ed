/*
 * Connection and authentication states, numbered 0 to 6 in declaration order.
 */
namespace Landatro.CSuite.Core.Messages
{
    public enum ConnectionError
    {
        Connected,

        Disconnected,

        Authenticated,

        NetworkIssue,

        UnAuthorized,

        NotAuthenticated,

        TokenExpired
    }
}
