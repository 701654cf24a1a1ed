/*
 * Call categories with explicit codes 0 to 14, where None is 0 and the default.
 */
namespace Landatro.CSuite.Core
{
    public enum CallType
    {
        None,

        Missed = 1,

        Incoming = 2,

        Outgoing = 3,

        ConferenceCall = 4,

        MissedConferenceCall=5,

        UnansweredCall = 6,

        JoinedCall = 7,

        INITIATOR = 8,

        INITIATOR_WHILE_CALLING = 9,

        Audio = 10,

        AudioRoom = 11,

        Custom = 12,

        Vibrate = 13,

        Video = 14,

        /// <summary>
        /// These three names are aliases, so IncomingCall is stored as 2, OutGoingCall as 3 and
        /// MissedCall as 1.
        /// </summary>
        IncomingCall = Incoming,

        OutGoingCall = Outgoing,

        MissedCall = Missed
    }
}
