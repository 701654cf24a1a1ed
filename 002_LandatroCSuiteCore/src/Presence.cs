/*
 * User presence, numbered 0 to 6, with Offline as the default.
 */
namespace Landatro.CSuite.Core
{
    public enum Presence
    {
        Offline = 0,

        Online,

        InCall,

        Busy,

        Disconnected,

        LastActiveTime,

        Typing
    }
}
