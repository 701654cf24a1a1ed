/*
 * Stage of a call as kept in history, numbered 0 to 4, with None as the default.
 */
namespace Landatro.CSuite.Core
{
    public enum CallHistoryState
    {
        None,

        Dial,

        Incoming,

        Incall,

        MissedCall
    }
}
