/*
 * Account login state, numbered 0 to 2.
 */
namespace Landatro.CSuite.Core
{
    public enum UserLoginStatus
    {
        Registered,

        InActive,

        UnRegistered
    }
}
