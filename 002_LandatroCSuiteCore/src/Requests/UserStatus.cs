/*
 * Kind of user status, numbered 0 to 4. Default is an alias of None.
 */
namespace Landatro.CSuite.Core.Requests
{
    public enum UserStatus
    {
        None = 0,

        Offline,

        Online,

        StatusMessage,

        LastSeen,

        Default = None
    }
}
