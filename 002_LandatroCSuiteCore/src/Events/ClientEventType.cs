/*
 * Client events numbered 0 to 9. The same-named enum in the Requests namespace differs from value
 * 7 onward, so an int converted between the two gets a different name.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum ClientEventType
    {
        None = 0,

        DeviceRemove,

        SetAvatar,

        RemoveAvatar,

        LastSeenTime,

        AppBackGround,

        AppForeGround,

        DeleteMessageForEveryOne,

        Force,

        Logout
    }
}
