/*
 * Call signalling actions numbered 0 to 22. The first fifteen follow the Jingle session action
 * names, and the later ones cover ringing, conference and IAX call outcomes.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum CallActionType
    {
        ContentAccept,

        ContentAdd,

        ContentModify,

        ContentReject,

        ContentRemove,

        DescriptionInfo,

        SecurityInfo,

        SessionAccept,

        SessionInfo,

        SessionInitiate,

        SessionTerminate,

        TransportAccept,

        TransportInfo,

        TransportReject,

        TransportReplace,

        Ringing,

        ConfrenceCallAccepted,

        ConfrenceCallRequest,

        ConfrenceCallRejected,

        IAXCallAccepted,

        ActiveIAXCallExists,

        ActiveIAXCallDoesNotExist,

        UnableToMatchIAXCall,

        /// <summary>
        /// These four are aliases: JingleRequest is 9, HangUp is 10, ConferenceCallRequest is 17
        /// and ConferenceRejected is 18.
        /// </summary>
        JingleRequest = SessionInitiate,

        HangUp = SessionTerminate,

        ConferenceCallRequest = ConfrenceCallRequest,

        ConferenceRejected = ConfrenceCallRejected
    }
}
