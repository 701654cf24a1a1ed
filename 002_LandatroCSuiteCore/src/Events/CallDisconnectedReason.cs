/*
 * Why a call ended, numbered 0 to 14 in declaration order, with None as 0.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum CallDisconnectedReason
    {
        None = 0,

        RemoteUserOffline,

        Busy,

        CallWaiting,

        RejectedbyRemote,

        End,

        GSMCallAccepted,

        CallFailed,

        TimeOut,

        NoAnswer,

        ConferenceCallClosed,

        Cancel,

        Rejected,

        Unanswered,

        Missed,

        Unavailable = RemoteUserOffline,

        UserBusy = Busy,

        /// <summary>
        /// CallRejected aliases RejectedbyRemote (4), while Declined and DeclineOnIncomingCall
        /// alias Rejected (12). Remote and local rejection therefore stay separate values.
        /// </summary>
        CallRejected = RejectedbyRemote,

        TechnicalError = CallFailed,

        ConferenceEnded = ConferenceCallClosed,

        CancelCall = Cancel,

        DeclineOnIncomingCall = Rejected,

        Declined = Rejected
    }
}
