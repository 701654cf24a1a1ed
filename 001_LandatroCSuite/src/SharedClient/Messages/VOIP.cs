/*
 * Defines call-related messages passed between actors. Seven of them (AcceptJingleSession,
 * ConferenceCallSession, DialCall, JingleMessage, SaveVoiceCallLog, SendRinging and
 * TerminateJingleSession) derive from VoiceBaseMessage. The base keeps the shared call
 * description: sender, recipients, call and voice types, display name, sid, conference room and
 * id, active and group flags, and creation time. Each subclass passes those values to the base
 * constructor and stores its own extra fields. MakeCall, IncomingCall, InCall and HangUpCall stand
 * alone, and the remaining small types carry a single id or nothing.
 */
using System;
using System.Collections.Generic;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class InitializeVoipActor
    {
        public InitializeVoipActor() { }

        /// <summary>
        /// The class holds no data, so this shared static instance can be sent wherever the message
        /// is needed instead of creating a new one.
        /// </summary>
        public static InitializeVoipActor Instance = new InitializeVoipActor();
    }

    

    /// <summary>
    /// Identifies the finished transfer only by its callback id string; FileTransferFail below has
    /// the same shape for the failure case.
    /// </summary>
    public class FileTransferCompleted
    {
        public string CallBackID { get;  }
        public FileTransferCompleted(string _callBackID)
        {
            CallBackID =_callBackID;
        }
    }
    public class FileTransferFail
    {
        public string CallBackID { get; }
        public FileTransferFail(string _callBackID)
        {
            CallBackID = _callBackID;
        }
    }



  
    /// <summary>
    /// Adds the initiator, the device list, a CallActionType, the conference call name and a
    /// disconnection reason to the call description kept in VoiceBaseMessage.
    /// </summary>
    public class AcceptJingleSession : VoiceBaseMessage
    {
        public string Initiator { get; private set; }

        public List<string> Devices { get; private set; }

        public CallActionType CallActionType { get; private set; }

        public string ConferenceCallName { get; private set; }

        public CallDisconnectedReason ReasonForCallDisconnection { get; private set; }

        /// <summary>
        /// Forwards eleven values to the base in this order: senderId, receipentsIds, calltype,
        /// voiceCallType, displayName, voiceSid, conferenceRoomNo, isCallActive, isGroupCall,
        /// callCreatedTime and confernceCallId. The initiator, devices, callActionType,
        /// conferenceCallName and reason are stored in this class.
        /// </summary>
        public AcceptJingleSession(string senderId, string intiator,
          List<string> receipentsIds, List<string> devices,
           CallActionType callActionType,
           CallType calltype, VoiceCallType voiceCallType, string displayName,string voiceSid, string conferenceRoomNo, string conferenceCallName,
           bool isCallActive, bool isGroupCall, DateTimeOffset callStartTime, DateTimeOffset callEndTime, DateTimeOffset callCreatedTime,
            CallDisconnectedReason reasonForCallDisconnection, string confernceCallId) 
            : base(senderId, receipentsIds, calltype, voiceCallType, displayName, voiceSid, conferenceRoomNo, isCallActive, isGroupCall, callCreatedTime, confernceCallId )
        {
            Initiator = intiator;
            Devices = devices;
            CallActionType = callActionType;
            ConferenceCallName = conferenceCallName;
            ReasonForCallDisconnection = reasonForCallDisconnection;
        }
    }

    /// <summary>
    /// Names, by id, the friend a chat is requested with.
    /// </summary>
    public class ChatRequest
    {
        public string FriendID { get; private set; }
        public ChatRequest(string friendId)
        {
            FriendID = friendId;
        }
    }

    /// <summary>
    /// Carries the same extra members as AcceptJingleSession on top of the shared call description.
    /// </summary>
    public class ConferenceCallSession : VoiceBaseMessage
    {
        public string Initiator { get; private set; }

        public List<string> Devices { get; private set; }

        public CallActionType CallActionType { get; private set; }

        public string ConferenceCallName { get; private set; }

        public CallDisconnectedReason ReasonForCallDisconnection { get; private set; }

        /// <summary>
        /// Parameter order matches AcceptJingleSession, so both can be built from the same values;
        /// conferenceCallId is passed last to the base and becomes ConferenceCallId.
        /// </summary>
        public ConferenceCallSession(string senderId, string intiator,
              List<string> receipentsIds, List<string> devices,
              CallActionType callActionType,
              CallType calltype, VoiceCallType voiceCallType,
             string displayName, string voiceSid, string conferenceRoomNo,
             string conferenceCallName, bool isCallActive, bool isGroupCall,
             DateTimeOffset callStartTime, DateTimeOffset callEndTime, DateTimeOffset callCreatedTime,
             CallDisconnectedReason reasonForCallDisconnection, string conferenceCallId):
            base(senderId, receipentsIds, calltype, voiceCallType, displayName, voiceSid,
                conferenceRoomNo, isCallActive, isGroupCall, callCreatedTime, conferenceCallId)
        {
            Initiator = intiator;
            Devices = devices;
            CallActionType = callActionType;
            ConferenceCallName = conferenceCallName;
            ReasonForCallDisconnection = reasonForCallDisconnection;
        }
    }

    /// <summary>
    /// Describes a call being placed: the shared call fields plus the initiator, device list,
    /// action type and conference call name.
    /// </summary>
    public class DialCall : VoiceBaseMessage
    {
        public string Initiator { get; private set; }

        public List<string> Devices { get; private set; }

        public CallActionType CallActionType { get; private set; }

        public string ConferenceCallName { get; private set; }

        public CallDisconnectedReason ReasonForCallDisconnection { get; private set; }

        

        /// <summary>
        /// Takes only callCreatedTime among the timestamps, and it goes to the base as
        /// CallCreatedTime; the remaining base arguments follow the same order as in the other
        /// session messages.
        /// </summary>
        public DialCall(
            string senderId, string intiator,
            List<string> receipentsIds, List<string> devices,
             CallActionType callActionType,
             CallType calltype, VoiceCallType voiceCallType,
            string displayName, string voiceSid, string conferenceRoomNo,
            string conferenceCallName, bool isCallActive, bool isGroupCall,
             DateTimeOffset callCreatedTime,
             string conferenceCallId) :
            base(senderId, receipentsIds, calltype, voiceCallType, displayName, voiceSid,
                conferenceRoomNo, isCallActive, isGroupCall, callCreatedTime, conferenceCallId)
        {
            Initiator = intiator;
            Devices = devices;
            CallActionType = callActionType;
            ConferenceCallName = conferenceCallName;
        }
    }

    /// <summary>
    /// Describes a hang-up for one call session on one account: whether the call was terminated,
    /// the CallDisconnectedReason and a call rating.
    /// </summary>
    public class HangUpCall
    {
        public bool IsTerminated { get; private set; }
        public CallDisconnectedReason Reason { get; private set; }

        public float CallRating { get; private set; }

        public string SessionId { get; private set; }

        public string AccountId { get; private set; }

        /// <summary>
        /// callRating is optional and defaults to 0.0f; for example, new HangUpCall(sid, true,
        /// reason, accountId) yields CallRating 0. The sid argument is stored as SessionId.
        /// </summary>
        public HangUpCall(string sid,bool isTerminated, CallDisconnectedReason reason,string accountId,
            float callRating = 0.0f)
        {
            SessionId = sid;
            IsTerminated = isTerminated;
            Reason = reason;
            CallRating = callRating;
            AccountId = accountId;
        }
    }

    /// <summary>
    /// Describes an incoming call for an account. Unlike InCall, every property has a public
    /// setter, so a receiver can change values after construction.
    /// </summary>
    public class IncomingCall
    {
        public string Initiator { get; set; }
        public string DisplayName { get; set; }
        public List<string> ReceipentsIds { get; set; }
        public VoiceCallType VoiceCallType { get; set; }
        public string SID { get; set; }

        public string AccountId { get; set; }
        /// <summary>
        /// Stores each argument unchanged, intiator as Initiator and sid as SID, with no checks for
        /// null or empty values.
        /// </summary>
        public IncomingCall(string intiator, string displayName, List<string> receipentsIds, VoiceCallType voiceCallType, string sid,string accountId)
        {
            Initiator = intiator;
            DisplayName = displayName;
            ReceipentsIds = receipentsIds;
            VoiceCallType = voiceCallType;
            SID = sid;
            AccountId = accountId;
        }
    }

    /// <summary>
    /// Describes a call in progress: its participants, display name, voice type, session id and
    /// account, plus its mute and speaker state.
    /// </summary>
    public class InCall
    {
        public string Initiator { get; private set; }
        public List<string> ReceipentsIds { get; private set; }

        public string DisplayName { get; private set; }


        public VoiceCallType VoiceCallType { get; private set; }

        /// <summary>
        /// An int rather than a bool; the constructor's default gives 0.
        /// </summary>
        public int IsMute { get; private set; }
        public bool IsSpeaker { get; private set; }

        public string SID { get; private set; }

        public string AccountId { get; private set; }
        /// <summary>
        /// accountId is required and comes before the two optional state parameters, so a caller
        /// passing mute or speaker state must also pass accountId first; isSpeaker defaults to
        /// false.
        /// </summary>
        public InCall(string intiator, string displayName, List<string> receipentsIds, VoiceCallType voiceCallType, string sid,string accountId , int isMute = 0, bool isSpeaker = false)
        {
            Initiator = intiator;
            ReceipentsIds = receipentsIds;
            DisplayName = displayName;
            VoiceCallType = voiceCallType;
            IsMute = isMute;
            IsSpeaker = isSpeaker;
            SID = sid;
            AccountId = accountId;
        }
    }
    

    /// <summary>
    /// The broadest of the session messages: besides the members shared with AcceptJingleSession,
    /// it records the sending and receiving device ids, the account and a call rating.
    /// </summary>
    public class JingleMessage : VoiceBaseMessage
    {
        public string Initiator { get; private set; }

        public List<string> Devices { get; private set; }

        public CallActionType CallActionType { get; private set; }

        public string SenderDeviceId { get; private set; }

        public string ReceiverDeviceId { get; private set; }

        public string ConferenceCallName { get; private set; }

        public float CallRating { get; private set; }

        public CallDisconnectedReason ReasonForCallDisconnection { get; private set; }

        public string AccountId { get; private set; }
        /// <summary>
        /// senderDeviceId and receiverDeviceId sit between the device list and callActionType;
        /// accountId and the optional callRating, which defaults to 0.0f, come last. Eleven of the
        /// values go to the base in the same order as in the other session messages.
        /// </summary>
        public JingleMessage(
            string senderId, string intiator,
           List<string> receipentsIds, List<string> devices,
           string senderDeviceId, string receiverDeviceId,
            CallActionType callActionType,
            CallType calltype, VoiceCallType voiceCallType,
           string displayName, string voiceSid, string conferenceRoomNo,
           string conferenceCallName, bool isCallActive, bool isGroupCall,
            DateTimeOffset callCreatedTime,
            CallDisconnectedReason reasonForCallDisconnection,
            string conferenceCallId, string accountId, float callRating = 0.0f)
            : base(senderId, receipentsIds, calltype, voiceCallType, displayName, voiceSid,
                conferenceRoomNo, isCallActive, isGroupCall, callCreatedTime, conferenceCallId)
        {
            Initiator = intiator;
            Devices = devices;
            CallActionType = callActionType;
            ConferenceCallName = conferenceCallName;
            ReasonForCallDisconnection = reasonForCallDisconnection;
            SenderDeviceId = senderDeviceId;
            ReceiverDeviceId = receiverDeviceId;
            CallRating = callRating;
            AccountId = accountId;
        }

    }

    

    /// <summary>
    /// Carries only the id of the account the request applies to.
    /// </summary>
    public class ClearVoiceNumbers
    {
        public string AccountId { get; private set; }
        public ClearVoiceNumbers( string accountId)
        {
            AccountId = accountId;
        }
    }

    /// <summary>
    /// A call-log entry: the shared call description plus start and end times, rating, initiator
    /// and account id. One object thus holds all three timestamps, with CallCreatedTime kept in the
    /// base.
    /// </summary>
    public class SaveVoiceCallLog : VoiceBaseMessage
    {

        public DateTimeOffset CallStartTime { get; private set; }
        public DateTimeOffset CallEndTime { get; private set; }
        public float CallRating { get; private set; }
        public string Initiator { get; private set; }

        public string AccountId { get; private set; }
        /// <summary>
        /// Unlike the other VoiceBaseMessage types, accountId is the first parameter and callRating
        /// is required, with no default. The initiator is the third argument, and the start and end
        /// times come before callCreatedTime.
        /// </summary>
        public SaveVoiceCallLog(
            string accountId,
            string senderId, string initiator,
            List<string> receipentsIds,
            CallType calltype, VoiceCallType voiceCallType, string displayName, string voiceSid,
            string conferenceRoomNo, bool isCallActive, bool isGroupCall,
            DateTimeOffset callStartTime, DateTimeOffset callEndTime,
            DateTimeOffset callCreatedTime, string conferenceCallId, float callRating) :
            base(senderId, receipentsIds, calltype, voiceCallType, displayName, voiceSid, conferenceRoomNo, isCallActive, isGroupCall, callCreatedTime, conferenceCallId)
        {
            CallStartTime = callStartTime;
            CallEndTime = callEndTime;
            CallRating = callRating;
            Initiator = initiator;
            AccountId = accountId;
        }
    }

    /// <summary>
    /// Has the same members as AcceptJingleSession and ConferenceCallSession, and its constructor
    /// takes the same parameters in the same order.
    /// </summary>
    public class SendRinging : VoiceBaseMessage
    {
        public string Initiator { get; private set; }

        public List<string> Devices { get; private set; }

        public CallActionType CallActionType { get; private set; }

        public string ConferenceCallName { get; private set; }

        public CallDisconnectedReason ReasonForCallDisconnection { get; private set; }

        public SendRinging(string senderId, string intiator,
           List<string> receipentsIds, List<string> devices,
            CallActionType callActionType,
            CallType calltype, VoiceCallType voiceCallType, string displayName,
            string voiceSid, string conferenceRoomNo, string conferenceCallName,
            bool isCallActive, bool isGroupCall, DateTimeOffset callStartTime, DateTimeOffset callEndTime,
            DateTimeOffset callCreatedTime, CallDisconnectedReason reasonForCallDisconnection, string conferenceCallId) : base(senderId, receipentsIds, calltype, voiceCallType, displayName, voiceSid, conferenceRoomNo, isCallActive, isGroupCall, callCreatedTime, conferenceCallId)
        {
            Initiator = intiator;
            Devices = devices;
            CallActionType = callActionType;
            ConferenceCallName = conferenceCallName;
            ReasonForCallDisconnection = reasonForCallDisconnection;


        }


    }

    /// <summary>
    /// Fourth type with exactly this member list and constructor order, alongside
    /// AcceptJingleSession, ConferenceCallSession and SendRinging.
    /// </summary>
    public class TerminateJingleSession : VoiceBaseMessage
    {
        public string Initiator { get; private set; }

        public List<string> Devices { get; private set; }

        public CallActionType CallActionType { get; private set; }

        public string ConferenceCallName { get; private set; }

        public CallDisconnectedReason ReasonForCallDisconnection { get; private set; }

        public TerminateJingleSession(string senderId, string intiator,
            List<string> receipentsIds,
            List<string> devices, CallActionType callActionType,
            CallType calltype, VoiceCallType voiceCallType, string displayName, string voiceSid, string conferenceRoomNo, string conferenceCallName, bool isCallActive, bool isGroupCall,
            DateTimeOffset callStartTime, DateTimeOffset callEndTime, DateTimeOffset callCreatedTime,
            CallDisconnectedReason reasonForCallDisconnection,
            string conferenceCallId) : base(senderId, receipentsIds, calltype, voiceCallType, displayName,
                voiceSid, conferenceRoomNo, isCallActive, isGroupCall, callCreatedTime, conferenceCallId)
        {
            Initiator = intiator;
            Devices = devices;
            CallActionType = callActionType;
            ConferenceCallName = conferenceCallName;
            ReasonForCallDisconnection = reasonForCallDisconnection;
        }
    }

    /// <summary>
    /// Holds the call description shared by the derived call messages in this file. All setters are
    /// private, so this constructor fixes the values and a subclass can only fill them through it.
    /// </summary>
    public class VoiceBaseMessage
    {
        public string SenderId { get; private set; }
        public List<string> RecipientIds { get; private set; }
        public CallType CallType { get; private set; }

        public VoiceCallType VoiceCallType { get; private set; }

        public string DisplayName { get; private set; }

        public string Sid { get; private set; }
        public string ConferenceRoomNumber { get; private set; }
        public string ConferenceCallId { get; private set; }
        public bool IsCallActive { get; private set; }

        public bool IsGroupCall { get; private set; }
        public DateTimeOffset CallCreatedTime { get; private set; }
        
        /// <summary>
        /// Parameter names differ from the properties they fill: receipentsIds fills RecipientIds,
        /// voiceSid fills Sid and conferenceRoomNo fills ConferenceRoomNumber. The recipient list
        /// is kept by reference, so any later change the sender makes to it shows through this
        /// message.
        /// </summary>
        public VoiceBaseMessage(string senderId, List<string> receipentsIds, CallType calltype, VoiceCallType voiceCallType,string displayName, string voiceSid, string conferenceRoomNo, 
            bool isCallActive, bool isGroupCall, DateTimeOffset callCreatedTime, string conferenceCallId)
        {
            SenderId = senderId;
            RecipientIds = receipentsIds;
            CallType = calltype;
            VoiceCallType = voiceCallType;
            DisplayName = displayName;
            Sid = voiceSid;
            ConferenceRoomNumber = conferenceRoomNo;
            IsCallActive = isCallActive;
            IsGroupCall = isGroupCall;
            CallCreatedTime = callCreatedTime;
            ConferenceCallId = conferenceCallId;
        }

    }

    /// <summary>
    /// Request to place a call to one or more friend ids. It stands alone rather than deriving from
    /// VoiceBaseMessage and uses its own property names, ConferenceRoomNo and ConfernceCallId.
    /// </summary>
    public class MakeCall
    {
        public List<string> RecipientIds { get; private set; }

        public string DisplayName { get; private set; }
        public bool IsGroupCall { get; private set; }
        public VoiceCallType VoiceCallType { get; private set; }
        public string ConferenceRoomNo { get; private set; }
        public string ConferenceName { get; private set; }
        public string SID { get; private set; }

        public string ConfernceCallId { get; private set; }

        public string AccountId { get; private set; }
        /// <summary>
        /// friendIds is stored as RecipientIds and sid as SID; confernceCallId is the only optional
        /// parameter, so a caller that omits it must still pass accountId.
        /// </summary>
        public MakeCall(List<string> friendIds, string displayName,bool isGroupCall, VoiceCallType voiceCallType,string conferenceRoomNo, string conferenceName, string sid,string accountId,string confernceCallId = "")
        {
            RecipientIds = friendIds;
            DisplayName = displayName;
            IsGroupCall = isGroupCall;
            VoiceCallType = voiceCallType;
            ConferenceRoomNo = conferenceRoomNo;
            ConferenceName = conferenceName;
            SID = sid;
            ConfernceCallId = confernceCallId;
            AccountId = accountId;
        }

    }

}
