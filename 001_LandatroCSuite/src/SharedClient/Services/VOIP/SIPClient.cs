using System;

namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    public enum EncryptionMode
    {
        AES256,
        AES128,
        XOR,
        NONE
    }

    /// <summary>
    /// Values follow member order from Idle = 0, so inserting a member shifts every later value.
    /// </summary>
    public enum CallState
    {
        Idle,
        JingleDialing,
        IaxDialling,
        IaxIncoming,
        JingleIncoming,
        JingleCallAccepted,
        InCall,
        Hold,
        Merge,
        /// <summary>
        /// No call on: the same value as Idle, for screens that ask whether a call is on.
        /// </summary>
        None = Idle
    }

    public enum CallStatus
    {
        None,
        Dialing,
        Ringing,
        IncomingCall,
        Answering,
        Answered,
        Timeout,
        Rejected,
        Busy,
        Waiting,
        NetworkError,
        NotReachable,
        Disconnected,
        GSMCall,
        Hold,
        Reconnecting,
        CallExisted,
        CallFailed,
        RegistrationFailed,
        NoAnswer,
        Cancel
    }

    /// <summary>
    /// No member has the value 7, so casting a native type of 7 yields an unnamed value.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Event that is sent when text messages are received or status messages from iaxclient are sent.
        /// </summary> 
        etIAXC_EVENT_TEXT = 1,
        /// <summary>
        /// Event that is sent on audio level changes.
        /// </summary> 
        etIAXC_EVENT_LEVELS = 2,
        /// <summary>
        /// Event that is sent when the status of the line changes. See iaxc_call_state_t for detailed information.
        /// </summary> 
        etIAXC_EVENT_STATE = 3,
        /// <summary>
        /// Event that is sent for network statistics periodic updates from iaxclient.
        /// </summary> 
        etIAXC_EVENT_NETSTAT = 4,
        /// <summary>
        /// Event that is sent when a url is sent from the remote peer. see iaxc_url_event_type_t for each specific type of event.
        /// </summary> 
        etIAXC_EVENT_URL = 5,
        /// <summary>
        /// Event that is sent when a video frame is ready (presumably to an external video module).
        /// </summary> 
        etIAXC_EVENT_VIDEO = 6,
        ///<summary>
        /// Event that is sent when registration attempts succeed or fail
        ///</summary>
        etIAXC_EVENT_REGISTRATION = 8,
    }

    /// <summary>
    /// atAUDIO_EXTERNAL is fixed at 99 while the others count from 0 to 3. A member added after
    /// ALSA would take 4.
    /// </summary>
    public enum AudioType
    {
        atAUDIO_INTERNAL,
        atAUDIO_INTERNAL_PA,
        atAUDIO_INTERNAL_FILE,
        atAUDIO_INTERNAL_ALSA,
        atAUDIO_EXTERNAL = 99
    }

    public enum TypeOfRingTone
    {
        MessageNotificationTones,
        CallNotificationTones,
        CallsRingTones
    }

    /// <summary>
    /// Numbering starts at 1, so zero matches no member.
    /// </summary>
    public enum IAXTTextEventType
    {
        Status = 1,
        Notice = 2,
        Error = 3,
        FatalError = 4,
        IAX = 5
    }


    public enum IAXUrlEventType
    {
        Url = 1,
        LoadComplete = 2,
        LunkUrl = 3,
        LinkReject = 4,
        Unlink = 5
    }

    /// <summary>
    /// Each member is a single bit, so a set of formats combines with |. Bits 11 to 14 and bit 22
    /// are unassigned.
    /// </summary>
    [Flags]
    public enum IAXFormat
    {
        G723_1 = (1 << 0),
        GSM = (1 << 1),
        ULAW = (1 << 2),
        ALAW = (1 << 3),
        G726 = (1 << 4),
        ADPCM = (1 << 5),
        SLINEAR = (1 << 6),
        LPC10 = (1 << 7),
        G729A = (1 << 8),
        SPEEX = (1 << 9),
        ILBC = (1 << 10),
        MAX_AUDIO = (1 << 15),
        JPEG = (1 << 16),
        PNG = (1 << 17),
        H261 = (1 << 18),
        H263 = (1 << 19),
        H263_PLUS = (1 << 20),
        MPEG4 = (1 << 21),
        H264 = (1 << 23),
        THEORA = (1 << 24),
    }

    /// <summary>
    /// Bit positions match IAXFormat, so shared members convert by casting through int. Only
    /// afIAXC_FORMAT_OPUS, at bit 30 (1073741824), has no IAXFormat counterpart.
    /// </summary>
    [Flags]
    public enum AudioFormat
    {
        afIAXC_FORMAT_G723_1 = (1 << 0),
        afIAXC_FORMAT_GSM = (1 << 1),
        afIAXC_FORMAT_ULAW = (1 << 2),
        afIAXC_FORMAT_ALAW = (1 << 3),
        afIAXC_FORMAT_G726 = (1 << 4),
        afIAXC_FORMAT_ADPCM = (1 << 5),
        afIAXC_FORMAT_SLINEAR = (1 << 6),
        afIAXC_FORMAT_LPC10 = (1 << 7),
        afIAXC_FORMAT_G729A = (1 << 8),
        afIAXC_FORMAT_SPEEX = (1 << 9),
        afIAXC_FORMAT_ILBC = (1 << 10),
        afIAXC_FORMAT_MAX_AUDIO = (1 << 15),
        afIAXC_FORMAT_JPEG = (1 << 16), /* JPEG images */
        afIAXC_FORMAT_PNG = (1 << 17), /* PNG images */
        afIAXC_FORMAT_H261 = (1 << 18), /* H.261 Video */
        afIAXC_FORMAT_H263 = (1 << 19), /* H.263 Video */
        afIAXC_FORMAT_H263_PLUS = (1 << 20), /* H.263+ Video */
        afIAXC_FORMAT_MPEG4 = (1 << 21), /* MPEG4 Video */
        afIAXC_FORMAT_H264 = (1 << 23), /* H.264 Video */
        afIAXC_FORMAT_THEORA = (1 << 24), /* Theora Video */
        afIAXC_FORMAT_OPUS = (1 << 30), /* Opus Audio */
    }

    [Flags]
    public enum AudioCapability
    {
        acIAXC_AD_INPUT = (1 << 0),
        acIAXC_AD_OUTPUT = (1 << 1),
        axIAXC_AD_RING = (1 << 2),
        acIAXC_AD_INPUT_DEFAULT = (1 << 3),
        acIAXC_AD_OUTPUT_DEFAULT = (1 << 4),
        acIAXC_AD_RING_DEFAULT = (1 << 5)
    }

    /// <summary>
    /// Free is 0 and bit 0 is unused. Because Free sets no bits, HasFlag(Free) is true for every
    /// value, so only an equality check tells whether a state is Free.
    /// </summary>
    [Flags]
    public enum IAXCallState
    {
        Free = 0,
        Active = 1 << 1,
        Outgoing = 1 << 2,
        Ringing = 1 << 3,
        Complete = 1 << 4,
        Selected = 1 << 5,
        Busy = 1 << 6,
        Transfer = 1 << 7
    }

    public enum RegistrationStatus
    {
        rsNotRequired,
        rsCompleted,
        rsRejected,
        rsTimeOut,
        rsInvalid,
        /// <summary>
        /// Set to 255 (byte.MaxValue), well apart from the values 0 to 4 above it.
        /// </summary>
        rsUnRegistered = byte.MaxValue
    }

    public enum CallDirection
    {
        cdIncoming,
        cdOutgoing
    }

    /// <summary>
    /// Members are not sequential, so any other int cast to this type has no name.
    /// </summary>
    public enum IAXRegistrationReply
    {
        Ack = 18,
        Reject = 30,
        Timeout = 6
    }

    public enum IaxCallStatus
    {
        csRinging,
        csBusy,
        csComplete,
        csCalling,
        csNone,
        csTransfer
    }

    /// <summary>
    /// Filters are single bits and combine with |.
    /// </summary>
    [Flags]
    public enum IAXFilter
    {
        IAXC_FILTER_DENOISE = (1 << 0),
        IAXC_FILTER_AGC = (1 << 1),
        IAXC_FILTER_ECHO = (1 << 2),
        IAXC_FILTER_AAGC =(1 << 3),
        IAXC_FILTER_CN = (1 << 4)
    }
}
