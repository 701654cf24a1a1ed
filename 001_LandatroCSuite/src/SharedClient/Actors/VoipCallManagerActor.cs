/*
 * Routes VoIP calls between Jingle signalling messages and an IAX media client, running as an Akka
 * actor. Until an AddVoIPNumber arrives, the actor builds nothing and ignores every other message;
 * after it, Become(Ready) takes over all traffic. Outgoing signalling and call logs go to
 * ActorSystemRefs.AccountManager, and UI events go to NotificationActor and to the actors in
 * CallsSubscribers. Media legs are opened on the selected IAX line only after
 * VoiceCallRegistration reports rsCompleted. Call progress is shared through the global
 * SharedUtils.CurrentCallState and CurrentCallStatus, together with activeJingleMessages keyed by
 * session id; HangupCall resets all of these.
 */
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Messages.VoIPCallManager;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// Akka hands this actor one message at a time through the current receive method. However,
    /// DialCall, AnswerCall and VoiceCallRegistration run their bodies with Task.Run, and the async
    /// void handlers resume after awaits. Their writes to fields and to SharedUtils can therefore
    /// interleave with later messages.
    /// </summary>
    public class VoipCallManagerActor : UntypedActor
    {
        private readonly ILoggingAdapter _log = Context.GetLogger();


        /// <summary>
        /// Created on the first AddVoIPNumber and reused after that. Its IsInitialized flag decides
        /// whether Intitization still has to run before a call.
        /// </summary>
        public IIAXClientClass IaxClient;
        /// <summary>
        /// The same instance is passed into the IAXClientClass constructor, so the client and these
        /// direct calls (mute, init, merge, process thread) act on one shared native layer.
        /// </summary>
        public IIAXFunctions IaxFunctions;
        /// <summary>
        /// Set only by MakeCall and read by the "Call from" text handler to register. While it is
        /// empty, that registration returns rsInvalid.
        /// </summary>
        private string accountId = string.Empty;
        /// <summary>
        /// Replaced with a fresh AccountSettings for the current account by many methods before
        /// DeviceId is read. Whichever account touched it last supplies the local device id for the
        /// reply messages.
        /// </summary>
        public AccountSettings accountSettings;
        public IAudioService AudioService;
        /// <summary>
        /// Recreated by DialCall, AnswerCall and VoiceCallRegistration, and set to null on several
        /// exit paths. Its ThrowIfCancellationRequested checks only throw once the source has been
        /// cancelled.
        /// </summary>
        private CancellationTokenSource callTokenSource;
        /// <summary>
        /// Returned by DialCall when registration succeeds and the session was initiated.
        /// </summary>
        private CallStatus callStatus;
        /// <summary>
        /// Together with EndTime, it bounds the call duration written to the log by HangupCall.
        /// AnswerCall, SessionAccept and HangupCall overwrite it with the current UTC time.
        /// </summary>
        private DateTimeOffset  startTime;
        private DateTimeOffset EndTime;
        private string selectedCall;
        /// <summary>
        /// Stored so that each InCall page opened by CallAccepted or SessionAccept shows the
        /// current speaker setting. HangupCall resets it to false.
        /// </summary>
        private bool isSpeakerEnable;
        /// <summary>
        /// Kept as an int because MuteUnMuteMessage.IsMute is passed straight to
        /// IaxFunctions.Mute_mode and to InCall. HangupCall resets it to 0.
        /// </summary>
        private int isMuteEnable;
        /// <summary>
        /// Lets only the first qualifying SessionAccept of a call act, so repeated accepts do not
        /// reopen the page or re-dial the conference. HangupCall clears it.
        /// </summary>
        private bool isJingleCallAccepted;
        /// <summary>
        /// A HashSet, so subscribing the same actor twice still delivers one copy of each
        /// notification.
        /// </summary>
        protected HashSet<IActorRef> CallsSubscribers = new HashSet<IActorRef>();
        /// <summary>
        /// Maps an account id to its VoIP numbers. Each AddVoIPNumber replaces the list with a
        /// single number, and only element 0 is read when initialising.
        /// </summary>
        public Dictionary<string, List<VoIPNumber>> numbers = new Dictionary<string, List<VoIPNumber>>();
        /// <summary>
        /// Lets the "Call from" text event answer only once per call. HangupCall clears it.
        /// </summary>
        private bool isIAXCallFrom;
        /// <summary>
        /// Values are ActiveVoiceCalls stored as object and cast back when read. Keys are either an
        /// opponent user id or a session id, depending on the branch taken in
        /// SaveActiveVoiceCallListToDic.
        /// </summary>
        public Dictionary<string, object> ActiveVoiceCallList = new Dictionary<string, object>();
        /// <summary>
        /// Shared display name for the current call. SessionInitiate, MakeCall and SessionTerminate
        /// overwrite it, and HangupCall and SendRingingSession read it when saving logs.
        /// </summary>
        public string CallerDisplayName = string.Empty;
        /// <summary>
        /// Holds the latest JingleMessage for each session id (Sid). SessionTerminate, CallAccepted
        /// and HangUpCall act only on sids present here, and HangupCall removes the entry.
        /// </summary>
        private Dictionary<string, JingleMessage> activeJingleMessages = new Dictionary<string, JingleMessage>();
        /// <summary>
        /// The last incoming session id that SessionInitiate processed, used to drop a repeated
        /// JingleRequest for the same sid.
        /// </summary>
        private string callSid = string.Empty;

        public VoipCallManagerActor()
        {
        }

        /// <summary>
        /// Initial behaviour: only AddVoIPNumber is handled, and anything else is discarded without
        /// a reply.
        /// </summary>
        protected override void OnReceive(object message)
        {
            if (message is AddVoIPNumber)
            {
                var msg = message as AddVoIPNumber;
                // Global audio settings are written before the client is built, so that
                // Intitization later reads this codec value for PreferredFormat and
                // AllowedFormats. It is the same value DialCall and AnswerCall set for one-to-one
                // calls.
                AppSettings.Instance.AudioType = AudioType.atAUDIO_INTERNAL;
                AppSettings.Instance.SelectedCodec = 1073741824;
                IaxFunctions = new IAXFunctions();
                AudioService = ActorSystemRefs.AudioService;
                // Only constructs the client. Event handlers are attached and Initialize is called
                // later, in Intitization, when a call first needs the client.
                IaxClient = new IAXClientClass(IaxFunctions, AudioService);

                numbers[msg.AccountId] = new List<VoIPNumber>() { msg.Number };
                accountSettings = new AccountSettings(msg.AccountId);

                // From here on Ready receives every message. AddVoIPNumber handled in Ready only
                // updates numbers and does not rebuild the client.
                Become(Ready);
            }
        }

        /// <summary>
        /// Each message type is tested with its own if, not else-if, so the blocks run in source
        /// order for any message that matches. As an async void method, Ready returns to Akka at
        /// the first await inside a called async void helper, and the rest runs later.
        /// </summary>
        private async void Ready(object message)
        {
            if (message is JingleMessage)
            {
                JingleMessage jingleMessage = message as JingleMessage;
                // Action types not listed here, such as ConferenceRejected echoes for other flows,
                // fall through to default and are ignored.
                switch (jingleMessage.CallActionType)
                {
                    case CallActionType.Ringing:
                        Ringing(jingleMessage);
                        break;

                    case CallActionType.JingleRequest:
                        SessionInitiate(jingleMessage);
                        break;


                    case CallActionType.SessionAccept:
                        SessionAccept(jingleMessage);
                        break;

                    // A terminate is acted on only if its sid is in activeJingleMessages.
                    // Terminates for unknown or already ended sessions only produce the log line.
                    case CallActionType.SessionTerminate:
                        _log.Info("SessionTerminate received : SID: {0},Initiator:{1}", jingleMessage.Sid, jingleMessage.Initiator);
                        if (activeJingleMessages != null && activeJingleMessages.Count > 0)
                        {
                            if (activeJingleMessages.ContainsKey(jingleMessage.Sid))
                            {

                                // HangupCall runs before the name below is rebuilt. It saves the
                                // call log with the CallerDisplayName left from the previous step,
                                // removes the sid, and resets the global call state to Idle.
                                HangupCall(jingleMessage);
                                CallerDisplayName = string.Empty;
                                if (jingleMessage.VoiceCallType == VoiceCallType.OneToOne)
                                {
                                    Friend friend = RealmDatabase.GetFriend(jingleMessage.Initiator, jingleMessage.AccountId);

                                    if (friend != null)
                                    {
                                        CallerDisplayName = friend.DisplayName;
                                    }
                                }
                                else if (jingleMessage.VoiceCallType == VoiceCallType.OneToMany)
                                {

                                    // Builds a comma-separated name list. Example: RecipientIds
                                    // ["me","bob"], AccountId "me", Initiator "alice". The "me"
                                    // entry is looked up as alice and labelled, giving "Alice(
                                    // Initiator ),Bob," before the trailing comma is trimmed.
                                    foreach (var item in jingleMessage.RecipientIds)
                                    {
                                        string deviceId = item;
                                        String InitiatorLabel = String.Empty;

                                        if (jingleMessage.AccountId == item)
                                        {

                                            deviceId = jingleMessage.Initiator;
                                            InitiatorLabel = "( Initiator )";

                                        }

                                        Friend friend = RealmDatabase.GetFriend(deviceId, jingleMessage.AccountId);

                                        if (friend != null)
                                        {
                                            // A second label check covers an initiator listed
                                            // directly in RecipientIds rather than reached through
                                            // the own-account entry.
                                            if (jingleMessage.Initiator == item)
                                            {
                                                InitiatorLabel = "( Initiator )";
                                            }
                                            CallerDisplayName = CallerDisplayName + friend.DisplayName + InitiatorLabel + ",";
                                        }

                                    }

                                }
                                if (!String.IsNullOrEmpty(CallerDisplayName))
                                {
                                    CallerDisplayName = CallerDisplayName.TrimEnd(',');
                                }
                                // With no subscribers only NotificationActor hears of the
                                // terminate. With N subscribers, NotificationActor receives the
                                // same terminate N times, once per loop pass.
                                if (CallsSubscribers.Count == 0)
                                {
                                    ActorSystemRefs.NotificationActor.Tell(new VoiceCallSessionTerminate(jingleMessage.ReceiverDeviceId, jingleMessage.CallActionType, jingleMessage.ReasonForCallDisconnection,CallerDisplayName, jingleMessage));
                                }
                                else
                                {
                                    foreach (var item in CallsSubscribers)
                                    {
                                        item.Tell(new VoiceCallSessionTerminate(jingleMessage.ReceiverDeviceId, jingleMessage.CallActionType, jingleMessage.ReasonForCallDisconnection,CallerDisplayName, jingleMessage));
                                        ActorSystemRefs.NotificationActor.Tell(new VoiceCallSessionTerminate(jingleMessage.ReceiverDeviceId, jingleMessage.CallActionType, jingleMessage.ReasonForCallDisconnection,CallerDisplayName, jingleMessage));
                                        _log.Info("SessionTerminate received : SID: {0},ReceiverDeviceId:{1}", jingleMessage.Sid, jingleMessage.ReceiverDeviceId);
                                        // The missed-call notification is raised only inside the
                                        // subscriber loop, and only for UnansweredCall or
                                        // MissedCall call types.
                                        if (jingleMessage.CallType == CallType.UnansweredCall || jingleMessage.CallType == CallType.MissedCall)
                                        {
                                            ActorSystemRefs.NotificationService.MissedCallNotification(jingleMessage, jingleMessage.SenderId, CallerDisplayName);
                                        }
                                    }
                                }
                            }

                        }
                        break;
                    case CallActionType.ConferenceCallRequest:
                        ConferenceCallRequest(jingleMessage);
                        break;

                    case CallActionType.ConfrenceCallAccepted:
                        ConfrenceCallAccepted(jingleMessage);
                        break;
                    case CallActionType.ConferenceRejected:
                        // A rejected conference only silences the ring; no state or log changes
                        // happen here.
                        IaxClient.StopRing();
                        break;

                    default:
                        break;
                }
            }
            // The local user accepted an incoming call. Subscribers are told InCall first, and the
            // rest runs only if the session is still known.
            if (message is CallAccepted)
            {
                var callAccepted = message as CallAccepted;
                foreach (var item in CallsSubscribers)
                {
                    item.Tell(CallState.InCall);
                }
                // This local variable hides the field, so the name built here goes only to the
                // InCall page. The logged name stays whatever SessionInitiate stored.
                string CallerDisplayName = string.Empty;
                if (activeJingleMessages.ContainsKey(callAccepted.SessionId))
                {

                    foreach (var item in activeJingleMessages[callAccepted.SessionId].RecipientIds)
                    {
                        string deviceId = item;
                        String InitiatorLabel = String.Empty;

                        if (activeJingleMessages[callAccepted.SessionId].AccountId == item)
                        {
                            deviceId = activeJingleMessages[callAccepted.SessionId].Initiator;
                            // Unlike the terminate and initiate paths, the own-account entry gets
                            // the initiator label only in one-to-one-to-many calls. In one-to-one
                            // calls the plain initiator name is shown.
                            if (VoiceCallType.OneToMany == activeJingleMessages[callAccepted.SessionId].VoiceCallType)
                            {
                                InitiatorLabel = "( Initiator )";
                            }
                        }

                        Friend friend = RealmDatabase.GetFriend(deviceId, activeJingleMessages[callAccepted.SessionId].AccountId);

                        if (friend != null)
                        {
                            if (activeJingleMessages[callAccepted.SessionId].Initiator == item)
                            {
                                InitiatorLabel = "( Initiator )";
                            }
                            CallerDisplayName = CallerDisplayName + friend.DisplayName + InitiatorLabel + ",";
                        }
                    }
                    if (!String.IsNullOrEmpty(CallerDisplayName))
                    {
                        CallerDisplayName = CallerDisplayName.TrimEnd(',');
                    }

                    // The page opens before AnswerCall. AnswerCall is started but not awaited, so
                    // registration and dialling continue on a pool thread while the page is
                    // already showing.
                    ActorSystemRefs.Navigation.NavigateTo("InCallPage", new object[] { new InCall(activeJingleMessages[callAccepted.SessionId].Initiator, CallerDisplayName,
                        activeJingleMessages[callAccepted.SessionId].RecipientIds, activeJingleMessages[callAccepted.SessionId].VoiceCallType, activeJingleMessages[callAccepted.SessionId].Sid, activeJingleMessages[callAccepted.SessionId].AccountId, isMuteEnable, isSpeakerEnable) }, NavigationType.Modally);
                    AnswerCall(activeJingleMessages[callAccepted.SessionId]);
                    var message1 = activeJingleMessages[callAccepted.SessionId];
                    // The stored incoming message, now answered, is forwarded so notification
                    // state can follow the accept.
                    ActorSystemRefs.NotificationActor.Tell(message1);
                    AudioService.StopRingtone();
                    IaxClient.StopRing();
                }
            }
            if (message is HangUpCall)
            {
                var hangup = message as HangUpCall;
                // Hang-ups for a sid that is no longer tracked, for example after a
                // SessionTerminate already removed it, are ignored.
                if (activeJingleMessages.ContainsKey(hangup.SessionId))
                {
                    // IsTerminated decides whether the remote side is told. In one-to-many calls
                    // only the initiator sends a terminate to everyone, and other participants
                    // only leave locally.
                    if (hangup.IsTerminated)
                    {
                        if (activeJingleMessages[hangup.SessionId].VoiceCallType != VoiceCallType.OneToMany)
                        {
                            TerminateJingleSession(activeJingleMessages[hangup.SessionId], hangup.Reason);
                        }
                        else
                        {
                            if (activeJingleMessages[hangup.SessionId].Initiator == hangup.AccountId)
                            {
                                TerminateJingleSession(activeJingleMessages[hangup.SessionId], hangup.Reason);
                            }
                        }
                    }

                    // The local teardown and call log happen whether or not a terminate was sent.
                    HangupCall(activeJingleMessages[hangup.SessionId], hangup.CallRating);
                }
            }



            // Starts an outgoing call. DialCall is started but not awaited, so Ready moves on
            // immediately and the result Task is dropped.
            if (message is MakeCall)
            {
                var call = message as MakeCall;

                if (!IaxClient.IsInitialized)
                {
                    // Skips initialisation if no AddVoIPNumber has been received for this account.
                    // Only the first number in the list is used.
                    List<VoIPNumber> accountNumbers;
                    numbers.TryGetValue(call.AccountId, out accountNumbers);

                    if (accountNumbers != null && accountNumbers.Count > 0)
                    {
                        Intitization(accountNumbers[0].UserId, accountNumbers[0].Password, accountNumbers[0].Host);
                    }
                }

                // Stored for the "Call from" text handler, which registers with this account when
                // the callee's media leg arrives.
                accountId = call.AccountId;
                CallerDisplayName = call.DisplayName;

                // SenderId and Initiator are both the caller's account, and Devices holds the
                // local device id. This needs accountSettings, which AddVoIPNumber creates. The
                // call is logged as OutGoingCall with IsCallActive false and a creation time of
                // now in UTC.
                DialCall(new DialCall(call.AccountId, call.AccountId, call.RecipientIds, new List<string> { accountSettings.DeviceId },
                    CallActionType.JingleRequest, CallType.OutGoingCall, call.VoiceCallType, call.DisplayName, call.SID, call.ConferenceRoomNo, call.ConferenceName,
                    false, call.IsGroupCall, DateTimeOffset.UtcNow.UtcDateTime, call.ConfernceCallId));
            }

            // Rating updates are passed through unchanged to the account manager.
            if (message is UpdateVoiceCallRating)
            {
                var updateVoiceCallRating = message as UpdateVoiceCallRating;
                ActorSystemRefs.AccountManager.Tell(updateVoiceCallRating);
            }

            if (message is MuteUnMuteMessage)
            {
                // The value is both remembered for the next InCall page and applied to the media
                // immediately.
                isMuteEnable = (message as MuteUnMuteMessage).IsMute;
                IaxFunctions.Mute_mode((message as MuteUnMuteMessage).IsMute);
            }

            if (message is SpeakerMessage)
            {
                // Remembered for the next InCall page and applied to the audio route immediately.
                isSpeakerEnable = (message as SpeakerMessage).IsSpeaker;
                AudioService.SpeakerChange((message as SpeakerMessage).IsSpeaker);
            }

            if (message is AddVoIPNumber)
            {
                var msg = message as AddVoIPNumber;
                // Replaces the account's numbers for later lazy initialisation. An already
                // initialised client keeps its existing credentials.
                numbers[msg.AccountId] = new List<VoIPNumber>() { msg.Number };
            }

            if (message is ClearVoiceNumbers)
            {
                // Removing the account means an incoming call that needs initialisation for it
                // throws on lookup, and a later MakeCall skips initialisation.
                numbers.Remove((message as ClearVoiceNumbers).AccountId);
            }


            if (message is SubscribeToCalls)
            {
                CallsSubscribers.Add((message as SubscribeToCalls).Subscriber);
            }

            if (message is UnsubscribeFromCalls)
            {
                CallsSubscribers.Remove((message as UnsubscribeFromCalls).Subscriber);
            }

            // Both instances are cleared together, and only when both exist.
            if (message is ClearIAXInstance)
            {
                if (IaxClient != null && IaxFunctions != null)
                {
                    IaxClient.ClearInstance();
                    IaxFunctions.ClearInstance();
                }
            }

            // These lifecycle commands are passed straight to IaxFunctions. The null checks only
            // stop them from running before a client has been built.
            if (message is StartIAXProcessThread)
            {
                if (IaxFunctions != null)
                {
                    IaxFunctions.StartProcessingThread();
                }

            }
            if (message is StopIAXProcessThread)
            {
                if (IaxFunctions != null)
                {
                    IaxFunctions.StopProcessingThread();
                }

            }
            if (message is StopIAXProcessThread)
            {
                if (IaxFunctions != null)
                {
                    IaxFunctions.StopProcessingThread();
                }
            }
            if (message is IAXClose)
            {
                if (IaxFunctions != null)
                {
                    IaxFunctions.Iax_close();
                }
            }

            if (message is SetIPV6Mode)
            {
                if (IaxFunctions != null)
                {
                    IaxFunctions.Iax_set_ipmode((message as SetIPV6Mode).Mode);
                }
            }

            // Registration is started and its result Task is not observed, so failures are visible
            // only through the client's RegistrationStatus.
            if (message is RegisterVoiceCall)
            {
                VoiceCallRegistration((message as RegisterVoiceCall).AccountId);
            }
            if (message is UnRegisterVoiceCall)
            {
                // Uses the default drop cause of UnRegister.
                UnRegister();
            }
            if (message is ShutdownVoipProtocall)
            {
                if (IaxFunctions != null)
                {
                    IaxFunctions.Shutdown();
                }

            }
            if (message is StopRingtone)
            {
                AudioService.StopRingtone();
            }

        }
        /// <summary>
        /// Handles an incoming JingleRequest. Only when the global state is Idle does it ring;
        /// otherwise it answers UserBusy.
        /// </summary>
        private void SessionInitiate(JingleMessage msg)
        {
            _log.Info("1I.Session Initiate Received :{0}", SharedUtils.CurrentCallState.ToString());

            if (!IaxClient.IsInitialized)
            {
                // The indexer and element 0 are both required here. A missing account or an empty
                // list throws before any call state changes.
                var accountNumbers = numbers[msg.AccountId];

                Intitization(accountNumbers[0].UserId, accountNumbers[0].Password, accountNumbers[0].Host);
            }
            // A request is processed only if no call record exists for the sid and the sid differs
            // from the last one seen. A redelivered request with the same sid is ignored even
            // before its record is written.
            bool exist = RealmDatabase.IsCallRecordExsist(msg.AccountId, msg.Sid);
            if (!exist && callSid != msg.Sid)
            {
                // Recorded before the Idle check, so a request rejected as busy also blocks any
                // repeat of the same sid.
                callSid = msg.Sid;
                if (SharedUtils.CurrentCallState == CallState.Idle)
                {
                    _log.Info("1I.SessionInitiate Received ");
                    // The state leaves Idle before registration starts. VoiceCallRegistration's
                    // polling loop would otherwise treat Idle as an abort and unregister at once.
                    SharedUtils.CurrentCallState = CallState.JingleIncoming;
                    // Not awaited; registration proceeds in the background while the name is
                    // built. If the GSM decline below sets Idle again, the polling loop sees it
                    // and unregisters.
                    VoiceCallRegistration(msg.AccountId);
                    if (activeJingleMessages.ContainsKey(msg.Sid))
                    {
                        activeJingleMessages[msg.Sid] = msg;
                    }
                    else
                    {
                        activeJingleMessages.Add(msg.Sid, msg);
                    }
                    CallerDisplayName = string.Empty;

                    

                    switch (msg.VoiceCallType)
                    {
                        case VoiceCallType.OneToOne:

                            Friend friend = RealmDatabase.GetFriend(msg.Initiator, msg.AccountId);
                            if (friend != null)
                            {
                                CallerDisplayName = friend.DisplayName;
                            }

                            break;

                        case VoiceCallType.OneToMany:

                            foreach (var item in msg.RecipientIds)
                            {
                                string deviceId = item;
                                String InitiatorLabel = String.Empty;
                                if (msg.AccountId == item)
                                {
                                    deviceId = msg.Initiator;
                                    InitiatorLabel = "( Initiator )";
                                }

                                Friend friend1 = RealmDatabase.GetFriend(deviceId, msg.AccountId);

                                if (friend1 != null)
                                {
                                    if (msg.Initiator == item)
                                    {
                                        InitiatorLabel = "( Initiator )";
                                    }
                                    CallerDisplayName = CallerDisplayName + friend1.DisplayName + InitiatorLabel + ",";
                                }

                            }
                            break;
                    }
                    if (!String.IsNullOrEmpty(CallerDisplayName))
                    {
                        CallerDisplayName = CallerDisplayName.TrimEnd(',');
                    }
                    // Refreshed for the receiving account so that DeviceId below is this account's
                    // device.
                    accountSettings = new AccountSettings(msg.AccountId);

                    // Records the caller under their user id with state JingleIncoming, or updates
                    // an existing entry for that user.
                    SaveActiveVoiceCallListToDic(msg.SenderDeviceId, msg.Sid, msg.Initiator, accountSettings.DeviceId, DateTimeOffset.UtcNow.UtcDateTime, DateTimeOffset.UtcNow.UtcDateTime, CallState.JingleIncoming);

                    // Runs after CallerDisplayName is computed, because SendRingingSession logs
                    // the incoming call with that name.
                    SendRingingSession(msg);

                    IncomingCall incomingCall = new IncomingCall(msg.Initiator, CallerDisplayName, msg.RecipientIds, msg.VoiceCallType, msg.Sid, msg.AccountId);

                    // When SharedUtils.GsmIdle is false, the incoming call is declined with
                    // DeclineOnIncomingCall.
                    if (SharedUtils.GsmIdle)
                    {
                        ActorSystemRefs.NotificationActor.Tell(incomingCall);

                    }
                    else
                    {
                        // The decline reuses the request's fields, addressing the reply to
                        // SenderDeviceId. IsCallActive is true and the reason is
                        // DeclineOnIncomingCall.
                        JingleMessage JingleMessage = new JingleMessage(msg.AccountId, msg.Initiator, msg.RecipientIds, null, msg.SenderDeviceId, msg.SenderDeviceId, CallActionType.SessionTerminate
                            , msg.CallType, msg.VoiceCallType, msg.DisplayName, msg.Sid, msg.ConferenceRoomNumber, msg.ConferenceCallName, true, msg.IsGroupCall, msg.CallCreatedTime, CallDisconnectedReason.DeclineOnIncomingCall, msg.ConferenceCallId, msg.AccountId, 0.0f);
                        // Runs while the state is still JingleIncoming, so the terminate is typed
                        // OutGoingCall for one-to-one calls or JoinedCall otherwise. The line
                        // below then resets the state to Idle.
                        TerminateJingleSession(JingleMessage, CallDisconnectedReason.DeclineOnIncomingCall);
                        SharedUtils.CurrentCallState = CallState.Idle;
                        ActorSystemRefs.NotificationActor.Tell(JingleMessage);
                        // Drops the line with cause 11 instead of the default 34 used elsewhere.
                        UnRegister(11);
                        Friend friend2 = RealmDatabase.GetFriend(msg.Initiator, msg.AccountId);
                        
                        string friendName = string.Empty;
                        if (friend2 != null)
                        {
                            friendName = friend2.DisplayName;
                            // Both the missed-call notification and the MissedCall log entry
                            // depend on finding the friend. An unknown caller is declined with
                            // neither.
                            ActorSystemRefs.NotificationActor.Tell(new ShowMissedCallNotification(JingleMessage, msg.Initiator, friendName));
                            ActorSystemRefs.AccountManager.Tell(new SaveVoiceCallLog(msg.AccountId, msg.SenderId, msg.Initiator, msg.RecipientIds, CallType.MissedCall,
                        msg.VoiceCallType, friendName, msg.Sid, msg.ConferenceRoomNumber, msg.IsCallActive, msg.IsGroupCall, DateTimeOffset.UtcNow.UtcDateTime, DateTimeOffset.UtcNow.UtcDateTime, msg.CallCreatedTime, msg.ConferenceCallId, 0.0f));

                        }
                        
                    }



                    // Runs for both GSM branches, including after a decline; only a call that was
                    // not declined rings.
                    ActorSystemRefs.NotificationActor.Tell(msg);
                    // Any previous ringtone is stopped first, so only one ring plays. The ring
                    // starts only if the call was not declined.
                    AudioService.StopRingtone();
                    if (SharedUtils.GsmIdle)
                    {
                        AudioService.PlayRings(TypeOfRingTone.CallsRingTones, "");
                    }
                }
                else
                {
                    // Busy reply: the current call and the global state are left alone, and the
                    // new caller gets a UserBusy terminate.
                    JingleMessage JingleMessage = new JingleMessage(msg.AccountId, msg.Initiator, msg.RecipientIds, null, msg.SenderDeviceId, msg.SenderDeviceId, CallActionType.SessionTerminate
                           , msg.CallType, msg.VoiceCallType, msg.DisplayName, msg.Sid, msg.ConferenceRoomNumber, msg.ConferenceCallName, true, msg.IsGroupCall, msg.CallCreatedTime, CallDisconnectedReason.UserBusy, msg.ConferenceCallId, msg.AccountId, 0.0f);
                    TerminateJingleSession(JingleMessage, CallDisconnectedReason.UserBusy);

                    // Only one-to-one busy rejections produce a missed-call notification and log,
                    // and then only for a known friend.
                    if (msg.VoiceCallType == VoiceCallType.OneToOne)
                    {
                        Friend friend = RealmDatabase.GetFriend(msg.Initiator, msg.AccountId);
                        string friendName = string.Empty;
                        if (friend != null)
                        {
                            friendName = friend.DisplayName;
                            ActorSystemRefs.NotificationActor.Tell(new ShowMissedCallNotification(JingleMessage, msg.Initiator, friendName));
                            ActorSystemRefs.AccountManager.Tell(new SaveVoiceCallLog(msg.AccountId, msg.SenderId, msg.Initiator, msg.RecipientIds, CallType.MissedCall,
                        msg.VoiceCallType, friendName, msg.Sid, msg.ConferenceRoomNumber, msg.IsCallActive, msg.IsGroupCall, DateTimeOffset.UtcNow.UtcDateTime, DateTimeOffset.UtcNow.UtcDateTime, msg.CallCreatedTime, msg.ConferenceCallId, 0.0f));

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the callee's Ringing acknowledgement for a call this side placed, starting the
        /// ringback tone and telling subscribers.
        /// </summary>
        private void Ringing(JingleMessage msg)
        {
            _log.Info("4D.Ringing received :SID:{0}", msg.Sid);

            if (msg.VoiceCallType == VoiceCallType.OneToMany)
            {
                if (SharedUtils.CurrentCallState != CallState.Idle)
                {
                    // In group calls, only a status outside None, Ringing, Answering and Answered
                    // reacts. Example: DialCall leaves Dialing, so the first Ringing switches to
                    // Ringing, and later participants' Ringing messages are ignored.
                    if (SharedUtils.CurrentCallStatus != CallStatus.None && SharedUtils.CurrentCallStatus != CallStatus.Ringing && SharedUtils.CurrentCallStatus != CallStatus.Answering && SharedUtils.CurrentCallStatus != CallStatus.Answered)
                    {
                       SharedUtils.CurrentCallStatus = CallStatus.Ringing;
                        IaxClient.StopRing();
                        IaxClient.Play(SharedUtils.CallRingingTone);

                        if (activeJingleMessages.ContainsKey(msg.Sid))
                        {
                            activeJingleMessages[msg.Sid] = msg;
                        }
                        else
                        {
                            activeJingleMessages.Add(msg.Sid, msg);
                        }
                        IaxClient.Play(SharedUtils.CallRingingTone);
                        foreach (var item in CallsSubscribers)
                        {
                            item.Tell(CallActionType.Ringing);
                        }
                    }
                }
            }
            else
            {
                // One-to-one calls restart the ringback on every Ringing while any non-None status
                // is set, without changing the status.
                if (SharedUtils.CurrentCallState != CallState.Idle)
                {
                    if (SharedUtils.CurrentCallStatus != CallStatus.None)
                    {

                        IaxClient.StopRing();


                        // The latest Ringing replaces the stored message for the sid.
                        if (activeJingleMessages.ContainsKey(msg.Sid))
                        {
                            activeJingleMessages[msg.Sid] = msg;
                        }
                        else
                        {
                            activeJingleMessages.Add(msg.Sid, msg);
                        }

                        IaxClient.Play(SharedUtils.CallRingingTone);
                        foreach (var item in CallsSubscribers)
                        {
                            item.Tell(CallActionType.Ringing);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the callee's SessionAccept for a call placed from this side. An accept whose
        /// sender is this account does nothing.
        /// </summary>
        private async void SessionAccept(JingleMessage msg)
        {
            _log.Info("5D.SessionAccept received");
            if (msg.SenderId == msg.AccountId)
            {
                foreach (var item in CallsSubscribers)
                {
                }
            }
            else
            {
                _log.Info("5D.SessionAccept received with state :{0}" ,SharedUtils.CurrentCallState.ToString());
                // Accepts count only while dialling, after an earlier accept, or in a call. In
                // Idle or incoming states they are ignored.
                if (SharedUtils.CurrentCallState == CallState.JingleDialing || SharedUtils.CurrentCallState == CallState.IaxDialling || SharedUtils.CurrentCallState == CallState.JingleCallAccepted || SharedUtils.CurrentCallState == CallState.InCall)
                {
                    if (!isJingleCallAccepted)
                    {
                        isJingleCallAccepted = true;
                        AudioService.StopRingtone();
                        IaxClient.StopRing();
                        // Setting JingleCallAccepted before registration keeps
                        // VoiceCallRegistration from aborting. It also lets the later "Call from"
                        // text event pass its state check.
                        SharedUtils.CurrentCallState = CallState.JingleCallAccepted;
                        startTime = DateTimeOffset.UtcNow.UtcDateTime;
                        if (activeJingleMessages.ContainsKey(msg.Sid))
                        {
                            activeJingleMessages[msg.Sid] = msg;
                        }
                        else
                        {
                            activeJingleMessages.Add(msg.Sid, msg);
                        }
                        // Group calls join the conference room from here after registration.
                        // Because this method is async void, Ready has already returned at the
                        // await, so other messages can run before MakeCall.
                        if (msg.VoiceCallType == VoiceCallType.OneToMany)
                        {
                            AppSettings.Instance.SelectedCodec = 512;

                            IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
                            IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;

                            RegistrationStatus registrationStatus = await VoiceCallRegistration(msg.AccountId);

                            if (registrationStatus == RegistrationStatus.rsCompleted)
                            {
                                IaxClient.Lines[IaxClient.Lines.SelectedLine].MakeCall(msg.ConferenceRoomNumber, 0);//Conference Call
                            }
                        }
                        else
                        {
                            AppSettings.Instance.SelectedCodec = 1073741824;

                            IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
                            IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;

                            startTime = DateTimeOffset.UtcNow.UtcDateTime;
                        }

                        String CallerDisplayName = String.Empty;

                        // Lists every recipient except this account, without initiator labels.
                        // Example: ["me","bob","carol"] with AccountId "me" gives "Bob,Carol".
                        foreach (var item in msg.RecipientIds)
                        {
                            if (msg.AccountId != item)
                            {
                                Friend friend = RealmDatabase.GetFriend(item, msg.AccountId);
                                if (friend != null)
                                {
                                    CallerDisplayName = CallerDisplayName + friend.DisplayName + ",";
                                }
                            }
                        }
                        if (!String.IsNullOrEmpty(CallerDisplayName))
                        {
                            CallerDisplayName = CallerDisplayName.TrimEnd(',');
                        }

                        ActorSystemRefs.Navigation.NavigateTo("InCallPage", new object[] { new InCall(msg.Initiator, CallerDisplayName,
                       msg.RecipientIds, msg.VoiceCallType, msg.Sid, msg.AccountId, isMuteEnable, isSpeakerEnable) }, NavigationType.Modally);

                        ActorSystemRefs.NotificationActor.Tell(msg);

                        foreach (var item in CallsSubscribers)
                        {
                            item.Tell(CallState.InCall);
                        }

                        _log.Info("5D.SessionAccept received condtions statement success: SID: {0},Initiator:{1}", msg.Sid, msg.Initiator);
                    }
                }

            }
        }

        /// <summary>
        /// Joins an accepted conference: the status becomes Answering, ringing stops, and the
        /// conference codec is set before registering.
        /// </summary>
        private async void ConfrenceCallAccepted(JingleMessage msg)
        {


            SharedUtils.CurrentCallStatus = CallStatus.Answering;
            AudioService.StopRingtone();
            IaxClient.StopRing();

            AppSettings.Instance.SelectedCodec = 512;

            IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
            IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;

            // Only a null room number skips the join. An empty string still registers and dials.
            if (msg.ConferenceRoomNumber != null)
            {
                RegistrationStatus registrationStatus = await VoiceCallRegistration(msg.AccountId);

                if (registrationStatus == RegistrationStatus.rsCompleted)
                {
                    IaxClient.Lines[IaxClient.Lines.SelectedLine].MakeCall(msg.ConferenceRoomNumber, 0);//Conference Call
                }
            }
        }

        /// <summary>
        /// Handles an invitation to a conference, using the stored call record to decide between
        /// accepting and rejecting.
        /// </summary>
        private async void ConferenceCallRequest(JingleMessage msg)
        {
            Landatro.CSuite.SharedClient.Models.VoiceCallLog callRecord = RealmDatabase.GetCallRecord(msg.AccountId, msg.Sid);
            // The rejection message is built up front with reason ConferenceEnded.
            // RejectConferenceCallSession resends it as ConferenceRejected, keeping that reason.
            JingleMessage JingleMessage = new JingleMessage(msg.AccountId, msg.Initiator, msg.RecipientIds, null, msg.SenderDeviceId, msg.SenderDeviceId, CallActionType.ConferenceRejected
                      , msg.CallType, msg.VoiceCallType, msg.DisplayName, msg.Sid, msg.ConferenceRoomNumber, msg.ConferenceCallName, false, msg.IsGroupCall, msg.CallCreatedTime, CallDisconnectedReason.ConferenceEnded, msg.ConferenceCallId, msg.AccountId, 0.0f);

            if (callRecord != null)
            {
                // All five checks must hold: same room, same initiator, same creation time, record
                // ReciverId equal to ConferenceCallId, and a record still marked active. Any
                // mismatch or a missing record rejects.
                if (callRecord.ConferenceNumber == msg.ConferenceRoomNumber && callRecord.SenderId == msg.Initiator && callRecord.CallCreatedTime == msg.CallCreatedTime && callRecord.ReciverId == msg.ConferenceCallId && callRecord.IsCallActive)
                {
                    await AcceptConferenceCallSession(msg, msg.Initiator);
                }
                else
                {
                   await RejectConferenceCallSession(JingleMessage);
                }
            }
            else
            {
                await RejectConferenceCallSession(JingleMessage);
            }


        }

        protected override void PostStop()
        {
            base.PostStop();

            // Uses the Serilog static logger rather than the actor's _log.
            Log.Information("VoipCallManager Actor PostStop");

            // Releases both shared instances when the actor stops.
            IaxClient.ClearInstance();
            IaxFunctions.ClearInstance();
        }

        /// <summary>
        /// Prepares the client for first use with the account's credentials. The IsInitialized
        /// guard keeps each event handler from being attached more than once, which would fire it
        /// repeatedly.
        /// </summary>
        public void Intitization(string VoiceUserId, string voicePassword, string voiceIp)
        {
            if (!IaxClient.IsInitialized)
            {
                IaxClient.Initialize(VoiceUserId, voicePassword, voiceIp, true);

                IaxClient.OnRegistration += iaxc_OnRegistration;
                IaxClient.OnAudioLevel += iaxc_OnAudioLevel;
                IaxClient.OnLineState += iaxc_OnLineState;
                IaxClient.OnTextState += iaxc_OnTextState;

                // Uses whatever codec was last stored in AppSettings. The call paths later
                // overwrite PreferredFormat and AllowedFormats per call type.
                IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
                IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;

                IaxClient.OnNetStat += iaxc_OnNetStat;
            }



        }

        private void SaveCallLog()
        {

        }


        public void iaxc_OnRegistration()
        {
        }
        private void iaxc_OnAudioLevel(int input, int output)
        {
        }
        private void iaxc_OnLineState(int lineNumber)
        {
        }
        private void iaxc_OnNetStat(int lineNumber, int rtt, IAXNetStats local, IAXNetStats remote)
        {
        }

        /// <summary>
        /// Drives media-leg state from exact text messages sent by the IAX client. Any exception,
        /// including one from the string operations, is swallowed.
        /// </summary>
        private async void iaxc_OnTextState(int lineNumber, IAXTTextEventType textType, string text)
        {
            try
            {
                // Outgoing media leg answered: tones stop and subscribers get Answered. The global
                // status is not changed here.
                if (text.Equals("Call 0 answered"))
                {
                    AudioService.StopRingtone();
                    IaxClient.StopRing();
                    foreach (var item in CallsSubscribers)
                    {
                        item.Tell(CallStatus.Answered);
                    }
                }
                else if (text.StartsWith("Call disconnected by remote"))
                {
                    if (text.Contains(","))
                    {

                        // Groups[1] is the text between the first and second commas of the
                        // disconnect text.
                        string[] Groups = text.Split(',');
                        string reasonCode = Groups[1];


                        switch (reasonCode)
                        {
                            case "0":
                            case "9":
                            case "11":
                            case "16":
                            case "17":
                            case "20":
                            case "21":
                            case "34":
                            case "38":


                                break;
                        }
                    }
                }
                else if (text.Equals("Incoming call on line 0"))
                {

                    SharedUtils.CurrentCallStatus = CallStatus.Answered;
                    
                    SharedUtils.CurrentCallState = CallState.InCall;
                    foreach (var item in CallsSubscribers)
                    {
                        item.Tell(CallStatus.Answered);
                    }
                }
                else if (text.StartsWith("Call from"))
                {
                    _log.Info("6D.Call from received :{0}", SharedUtils.CurrentCallState);
                    // A "Call from" leg is answered only while dialling, in IAX incoming, or after
                    // a Jingle accept. It must also not be Answered already, and not handled
                    // before in this call.
                    if (SharedUtils.CurrentCallState == CallState.JingleDialing || SharedUtils.CurrentCallState == CallState.IaxIncoming || SharedUtils.CurrentCallState == CallState.JingleCallAccepted)
                    {
                        if (SharedUtils.CurrentCallStatus != CallStatus.Answered && !isIAXCallFrom)
                        {
                            // "Call from " is 10 characters, so this keeps the remainder. Example:
                            // "Call from 1001" gives "1001". The value is only logged.
                            string userId = text.Substring(10, text.Length - 10);
                            _log.Info("6D.Call from received,condtions statement success: userId{0}", userId);
                            // The flag is set before the await, so a second "Call from" arriving
                            // during registration is ignored.
                            isIAXCallFrom = true;
                            AudioService.StopRingtone();
                            IaxClient.StopRing();
                            SharedUtils.CurrentCallState = CallState.JingleCallAccepted;

                            // Registers with the accountId field that MakeCall set, then answers
                            // on the selected line.
                            RegistrationStatus registrationStatus = await VoiceCallRegistration(accountId);

                            if (registrationStatus == RegistrationStatus.rsCompleted)
                            {

                                IaxClient.Lines[IaxClient.Lines.SelectedLine].AnswerCall();// for incomming  Call
                                _log.Info("7D.Answer Call success");
                            }
                            else
                            {
                                _log.Info("7D.Answer Call Failed because of Registration Failed");
                                SharedUtils.CurrentCallStatus = CallStatus.RegistrationFailed;
                            }
                        }
                    }
                }
                else if (text.Equals("Call 0 accepted"))
                {
                    SharedUtils.CurrentCallStatus = CallStatus.Answered;
                }
               
            }
            catch (Exception)
            { }
        }




        /// <summary>
        /// Ensures the client is registered and returns the resulting status. It returns
        /// immediately if already rsCompleted. Otherwise it re-inits, registers with the
        /// AccountSettings credentials, and polls.
        /// </summary>
        public Task<RegistrationStatus> VoiceCallRegistration(string accountId)
        {
            return Task.Run(async () =>
            {
                try
                {
                    // Replaces the shared field, including a source that a concurrently running
                    // DialCall or AnswerCall created.
                    callTokenSource = new CancellationTokenSource();
                    var timeout = 30000;

                    if (IaxClient != null)
                    {

                        switch (IaxClient.RegistrationStatus)
                        {
                            case RegistrationStatus.rsCompleted:
                                return IaxClient.RegistrationStatus;

                            case RegistrationStatus.rsNotRequired:
                            case RegistrationStatus.rsTimeOut:
                            case RegistrationStatus.rsUnRegistered:
                            default:


                                // Each registration attempt re-runs Iax_init with the fixed
                                // argument 5679 before Register.
                                IaxFunctions.Iax_init(5679);
                                try
                                {
                                    // Credentials come from AccountSettings for the given account,
                                    // not from the numbers dictionary.
                                    if (!string.IsNullOrEmpty(accountId))
                                    {
                                        accountSettings = new AccountSettings(accountId);
                                        IaxClient.Register(accountSettings.VoiceUserId, accountSettings.VoicePassword, accountSettings.VoiceIP);
                                        _log.Info("1.Voice details:Voice user :{0},VoiceIP:{1}", accountSettings.VoiceUserId, accountSettings.VoiceIP);
                                    }
                                    else
                                    {
                                        _log.Info("1.******** Account Id NULL ********");
                                        return RegistrationStatus.rsInvalid;
                                    }
                                }
                                catch (Exception)
                                {

                                    if (callTokenSource != null)
                                    {
                                        callTokenSource.Token.ThrowIfCancellationRequested();
                                        callTokenSource = null;
                                    }
                                    return RegistrationStatus.rsInvalid;
                                }
                                // Polls every 200 ms, with 30000 ms allowing 150 polls, about 30
                                // seconds. The loop stops only when timeout is exactly 0, so the
                                // starting value must stay a multiple of the step.
                                while (IaxClient.RegistrationStatus != RegistrationStatus.rsCompleted && timeout != 0)
                                {
                                    await Task.Delay(200);
                                    timeout -= 200;

                                    // A state of Idle means the call ended elsewhere. The client
                                    // is unregistered and the current, non-completed status is
                                    // returned.
                                    if (SharedUtils.CurrentCallState == CallState.Idle)
                                    {
                                        IaxClient.StopRing();
                                        SharedUtils.CurrentCallState = CallState.Idle;
                                        UnRegister();
                                        callTokenSource = null;
                                        return IaxClient.RegistrationStatus;

                                    }
                                }

                                if(IaxClient.RegistrationStatus == RegistrationStatus.rsCompleted)
                                {
                                    if (callTokenSource != null)
                                    {
                                        callTokenSource.Token.ThrowIfCancellationRequested();
                                    }
                                }
                                else
                                {
                                    // Only a real timeout forces the call back to Idle and
                                    // unregisters. Callers see the non-completed status either
                                    // way.
                                    if (timeout == 0)
                                    {
                                        IaxClient.StopRing();
                                        SharedUtils.CurrentCallState = CallState.Idle;
                                        UnRegister();
                                    }

                                    callTokenSource = null;
                                }

                                return IaxClient.RegistrationStatus;


                        }
                       
                    }
                    // Reached when IaxClient is null.
                    return RegistrationStatus.rsInvalid;
                }
                catch (Exception)
                {
                    return RegistrationStatus.rsInvalid;
                }
                finally
                {
                    if (callTokenSource != null && callTokenSource.IsCancellationRequested)
                    {
                        callTokenSource = null;
                    }

                }
            });


        }


        /// <summary>
        /// Tears down the media side: it drops the selected line with the given cause (34 unless a
        /// caller passes one), unregisters, and stops both tones. Failures are swallowed so cleanup
        /// paths can always call it.
        /// </summary>
        private void UnRegister(int cascode = 34)
        {
            try
            {
                IaxClient.Lines[IaxClient.Lines.SelectedLine].DropCall(cascode);
                IaxClient.UnRegister();
                IaxClient.StopRing();
                AudioService.StopRingtone();
                _log.Info("Un Register done:");
            }
            catch (Exception) { }

        }



        /// <summary>
        /// Places an outgoing call on a pool thread: it tracks and logs the session, registers,
        /// sets the codec, then sends the Jingle request or the conference request.
        /// </summary>
        public Task<CallStatus> DialCall(DialCall dialCallAruguments)
        {

            return Task.Run(async () =>
            {
                try
                {
                   // The state changes before registration so that the Idle abort in
                   // VoiceCallRegistration does not fire. The Dialing status is also what lets the
                   // first group Ringing through in Ringing.
                   SharedUtils.CurrentCallState = CallState.JingleDialing;
                    SharedUtils.CurrentCallStatus = CallStatus.Dialing;
                    var deviceId = accountSettings.DeviceId;

                    // Devices[0] becomes the single target device, so the list must not be empty;
                    // MakeCall supplies the local device id.
                    JingleMessage jingleMessage = new JingleMessage(dialCallAruguments.SenderId, dialCallAruguments.Initiator, dialCallAruguments.RecipientIds,
                       new List<string> { dialCallAruguments.Devices[0] }, deviceId, null, dialCallAruguments.CallActionType, dialCallAruguments.CallType, dialCallAruguments.VoiceCallType, dialCallAruguments.DisplayName, dialCallAruguments.Sid,
                       dialCallAruguments.ConferenceRoomNumber, dialCallAruguments.ConferenceCallName, dialCallAruguments.IsCallActive, dialCallAruguments.IsGroupCall, dialCallAruguments.CallCreatedTime, dialCallAruguments.ReasonForCallDisconnection, dialCallAruguments.ConferenceCallId, dialCallAruguments.SenderId, 0);
                    if (activeJingleMessages.ContainsKey(jingleMessage.Sid))
                    {
                        activeJingleMessages[jingleMessage.Sid] = jingleMessage;
                    }
                    else
                    {
                        activeJingleMessages.Add(jingleMessage.Sid, jingleMessage);
                    }

                    // The dialling message reaches NotificationActor before registration, so the
                    // UI shows the outgoing call even if registration then fails.
                    ActorSystemRefs.NotificationActor.Tell(jingleMessage);



                    callTokenSource = new CancellationTokenSource();
                    // The outgoing call log is saved before registration, with start and end times
                    // both now in UTC.
                    ActorSystemRefs.AccountManager.Tell(new SaveVoiceCallLog(dialCallAruguments.SenderId, dialCallAruguments.SenderId, dialCallAruguments.Initiator, dialCallAruguments.RecipientIds, dialCallAruguments.CallType,
                        dialCallAruguments.VoiceCallType, dialCallAruguments.DisplayName, dialCallAruguments.Sid,
                        dialCallAruguments.ConferenceRoomNumber, dialCallAruguments.IsCallActive, dialCallAruguments.IsGroupCall, DateTimeOffset.UtcNow.UtcDateTime, DateTimeOffset.UtcNow.UtcDateTime, dialCallAruguments.CallCreatedTime,dialCallAruguments.ConferenceCallId, 0));

                    IaxClient.StopRing();
                    IaxClient.Play(SharedUtils.CallConnectingTone);
                    RegistrationStatus registrationStatus = await VoiceCallRegistration(dialCallAruguments.SenderId);

                    _log.Info("2D.Registration status :{0}", registrationStatus.ToString());

                    if (registrationStatus == RegistrationStatus.rsCompleted)
                    {

                        switch (dialCallAruguments.VoiceCallType)
                        {

                            case VoiceCallType.OneToOne:
                                AppSettings.Instance.SelectedCodec = 1073741824;

                                IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
                                IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;
                                break;
                            case VoiceCallType.OneToMany:
                                AppSettings.Instance.SelectedCodec = 512;

                                IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
                                IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;

                                break;
                        }

                        // If the token was cancelled, the throw lands in the catch below, which
                        // resets the state to Idle and returns NotReachable.
                        if (callTokenSource != null)
                        {
                            callTokenSource.Token.ThrowIfCancellationRequested();
                        }

                        if (dialCallAruguments.CallActionType == CallActionType.ConferenceCallRequest)
                        {
                            await SendRequestConferenceCallSession(jingleMessage);
                        }
                        else
                        {
                            InitiateJingleSession(jingleMessage);
                        }
                    }
                    else
                    {
                        // On registration failure, subscribers learn RegistrationFailed and the
                        // caller gets NotReachable. The global state is left as set by
                        // VoiceCallRegistration.
                        foreach (var item in CallsSubscribers)
                        {
                            item.Tell(CallStatus.RegistrationFailed);
                        }
                        if (callTokenSource != null)
                        {
                            callTokenSource.Token.ThrowIfCancellationRequested();
                        }
                        return CallStatus.NotReachable;
                    }
                    return callStatus;
                }
                catch (Exception)
                {
                   SharedUtils.CurrentCallState = CallState.Idle;
                    return CallStatus.NotReachable;
                }
                finally
                {
                    if (callTokenSource != null && callTokenSource.IsCancellationRequested)
                    {
                        callTokenSource = null;
                    }
                }
            });

        }

        /// <summary>
        /// Answers an accepted incoming call on a pool thread. It sends SessionAccept, then opens
        /// the media leg: it dials the caller's number in one-to-one calls or joins the conference
        /// room in group calls.
        /// </summary>
        public Task<CallStatus> AnswerCall(JingleMessage message)
        {
            return Task.Run(async () =>
            {

                try
                {

                    callTokenSource = new CancellationTokenSource();

                    // InCall is set first, so VoiceCallRegistration's Idle abort cannot trigger
                    // while answering.
                    SharedUtils.CurrentCallState = CallState.InCall;
                  // AcceptJingleSession contains no await, so it finishes synchronously even
                  // though its Task is not awaited.
                  AcceptJingleSession(message);
                    AudioService.StopRingtone();

                    switch (message.VoiceCallType)
                    {


                        case VoiceCallType.OneToOne:
                            AppSettings.Instance.SelectedCodec = 1073741824;

                            IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
                            IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;

                            if (message.VoiceCallType == VoiceCallType.OneToOne)
                            {
                                Friend friend = RealmDatabase.GetFriend(message.Initiator, message.AccountId);



                                // Without a stored dialling number for the initiator, nothing is
                                // dialled. The method still returns Answering.
                                if (friend != null && !String.IsNullOrEmpty(friend.DialingNumber))
                                {
                                    string dialNumber = friend.DialingNumber;


                                    RegistrationStatus registrationStatus = await VoiceCallRegistration(message.AccountId);

                                    if (registrationStatus == RegistrationStatus.rsCompleted)
                                    {

                                        _log.Info("4I.AcceptJingleSession with DialingNumber :{0} ", dialNumber);
                                        // The second MakeCall argument is 1 for this one-to-one
                                        // dial and 0 for conference joins.
                                        IaxClient.Lines[IaxClient.Lines.SelectedLine].MakeCall(dialNumber, 1);//Outgoing call
                                       SharedUtils.CurrentCallStatus = CallStatus.Answering;

                                        startTime = DateTimeOffset.UtcNow.UtcDateTime;
                                    }
                                    else
                                    {
                                        _log.Info("4I.AcceptJingleSession failed because of Regstration Failed");
                                    }

                                }
                                else
                                {
                                    _log.Info("4I.AcceptJingleSession Get Friend Empty");
                                }
                            }

                            break;

                        case VoiceCallType.OneToMany:
                            AppSettings.Instance.SelectedCodec = 512;

                            IaxClient.PreferredFormat = (AudioFormat)AppSettings.Instance.SelectedCodec;
                            IaxClient.AllowedFormats = (AudioFormat)AppSettings.Instance.SelectedCodec;

                            if (!String.IsNullOrEmpty(message.ConferenceRoomNumber))
                            {
                                RegistrationStatus registrationStatus = await VoiceCallRegistration(message.AccountId);

                                if (registrationStatus == RegistrationStatus.rsCompleted)
                                {
                                    IaxClient.Lines[IaxClient.Lines.SelectedLine].MakeCall(message.ConferenceRoomNumber, 0);//Conference Call
                                    SharedUtils.CurrentCallStatus = CallStatus.Answering;
                                    startTime = DateTimeOffset.UtcNow.UtcDateTime;
                                }
                            }

                            break;
                    }

                    // Returned whether or not registration and dialling succeeded. Only an
                    // exception yields CallFailed.
                    return CallStatus.Answering;
                }
                catch (Exception)
                {

                    return CallStatus.CallFailed;
                }

                finally
                {
                    if (callTokenSource != null && callTokenSource.IsCancellationRequested)
                    {
                        callTokenSource = null;
                    }
                }
            });
        }

        /// <summary>
        /// Ends the local side of a call: it plays a reason tone, logs the call, resets global and
        /// local state, unregisters, and forgets the session. Callers run it synchronously on the
        /// actor thread.
        /// </summary>
        public void HangupCall(JingleMessage message,float CallRating = 0.0f)
        {

            try
            {
                IaxClient.StopRing();
                if (SharedUtils.IsCallPINProtection)
                {
                    ActorSystemRefs.PINTouchProtection.CheckPINTouchProtectionEnable();
                }
                isJingleCallAccepted = false;
                isIAXCallFrom = false;
                AudioService.StopRingtone();

                // If the call never reached InCall, start and end are both now, so the logged
                // duration is zero.
                if (SharedUtils.CurrentCallState == CallState.InCall)
                {
                    EndTime = DateTimeOffset.UtcNow.UtcDateTime;
                }
                else
                {
                    EndTime = DateTimeOffset.UtcNow.UtcDateTime;
                    startTime = DateTimeOffset.UtcNow.UtcDateTime;
                }

                switch (message.ReasonForCallDisconnection)
                {
                    case CallDisconnectedReason.DeclineOnIncomingCall:
                        IaxClient.Play(SharedUtils.CallEndTone);
                        break;
                    case CallDisconnectedReason.CallRejected:
                        IaxClient.Play(SharedUtils.BusyTone);
                        break;
                    case CallDisconnectedReason.TechnicalError:
                        IaxClient.Play(SharedUtils.CallNetworkLostTone);
                        break;
                    case CallDisconnectedReason.UserBusy:
                        IaxClient.Play(SharedUtils.CallWaitingTone);
                        break;
                    case CallDisconnectedReason.NoAnswer:
                        IaxClient.Play(SharedUtils.CallConnectingTone);
                        break;
                    case CallDisconnectedReason.Unavailable:
                        IaxClient.Play(SharedUtils.CallEndTone);
                        break;
                    case CallDisconnectedReason.Unanswered:
                        IaxClient.Play(SharedUtils.CallConnectingTone);
                        break;

                    default:
                        IaxClient.Play(SharedUtils.BusyTone);
                        break;
                }
                // Blocks the calling thread for one second after the tone starts. For hang-ups
                // from Ready, this is the actor's thread.
                System.Threading.Thread.Sleep(1000);


                // Must run before the state is reset to Idle below, because the call type is
                // derived from the current state.
                CallType CallType = GetVoiceCallType(message);

                // Uses the CallerDisplayName field, which holds the name from the most recent
                // dial, incoming call or terminate.
                SaveVoiceCallLog voiceCallSaveArguments = new SaveVoiceCallLog(message.AccountId, message.AccountId, message.Initiator,
                    message.RecipientIds, CallType, message.VoiceCallType, CallerDisplayName, message.Sid, message.ConferenceRoomNumber, message.IsCallActive, message.IsGroupCall,
                   startTime, EndTime, message.CallCreatedTime, message.ConferenceCallId,CallRating);
                ActorSystemRefs.AccountManager.Tell(voiceCallSaveArguments);

               // These resets run only after the log is sent, so the saved entry reflects the
               // state as it was during the call.
               SharedUtils.CurrentCallState = CallState.Idle;
                SharedUtils.CurrentCallStatus = CallStatus.Disconnected;
                ActorSystemRefs.NotificationActor.Tell(message);
                SharedUtils.CallScreenState = CallScreenState.None;
                isSpeakerEnable = false;
                isMuteEnable = 0;
                UnRegister();
                // Removing the sid makes any later SessionTerminate or HangUpCall for this session
                // a no-op in Ready.
                if (activeJingleMessages.ContainsKey(message.Sid))
                {
                    activeJingleMessages.Remove(message.Sid);
                }
            }
            catch (Exception)
            {
                SharedUtils.CallScreenState = CallScreenState.None;
               SharedUtils.CurrentCallState = CallState.Idle;
                SharedUtils.CurrentCallStatus = CallStatus.Disconnected;
                UnRegister();
            }
        }

        /// <summary>
        /// Merges calls through IaxFunctions on a pool thread and always reports Merge.
        /// </summary>
        public Task<CallState> MergeCalls()
        {
            return Task.Run(() =>
            {

                IaxFunctions.MergeCalls();

                return CallState.Merge;
            });
        }

        /// <summary>
        /// Switches the selected IAX line, so later Lines[SelectedLine] calls act on that line. It
        /// always reports Hold.
        /// </summary>
        public Task<CallStatus> SwapCall(int callerLineId)
        {
            return Task.Run(() =>
            {
                IaxClient.Lines.SelectLine(callerLineId);

                return CallStatus.Hold;
            });
        }

        /// <summary>
        /// Records each recipient under their user id as JingleDialing, then sends the
        /// JingleRequest through the account manager.
        /// </summary>
        public void InitiateJingleSession(JingleMessage vcArguments)
        {
            accountSettings = new AccountSettings(vcArguments.AccountId);
            
            foreach (var item in vcArguments.RecipientIds)
            {
                SaveActiveVoiceCallListToDic(item, vcArguments.Sid, item, accountSettings.DeviceId, DateTimeOffset.UtcNow.UtcDateTime,DateTimeOffset.UtcNow.UtcDateTime);

                _log.Info("3D.InitiateJingleSession Called :Receiver Id:{0},SID:{1}", item, vcArguments.Sid);
            }

            ActorSystemRefs.AccountManager.Tell(vcArguments);
        }

        /// <summary>
        /// Logs the incoming call with the CallerDisplayName field, then tells the caller's device
        /// that this device is ringing.
        /// </summary>
        public void SendRingingSession(JingleMessage message)
        {
            try
            {
                SaveVoiceCallLog voiceCallSaveArguments = new SaveVoiceCallLog(message.AccountId, message.AccountId, message.Initiator,
                    message.RecipientIds, CallType.IncomingCall, message.VoiceCallType, CallerDisplayName, message.Sid, message.ConferenceRoomNumber, message.IsCallActive, message.IsGroupCall,
                   DateTimeOffset.UtcNow.UtcDateTime, DateTimeOffset.UtcNow.UtcDateTime, message.CallCreatedTime, message.ConferenceCallId, 0.0f);
                ActorSystemRefs.AccountManager.Tell(voiceCallSaveArguments);

                accountSettings = new AccountSettings(message.AccountId);
                var deviceId = accountSettings.DeviceId;
                // Sender and receiver are swapped relative to the request: this device is the
                // sender and the original SenderDeviceId is the receiver.
                ActorSystemRefs.AccountManager.Tell(new JingleMessage(message.AccountId, message.Initiator, message.RecipientIds, null, deviceId, message.SenderDeviceId, CallActionType.Ringing
                   , message.CallType, message.VoiceCallType, message.DisplayName, message.Sid, message.ConferenceRoomNumber, message.ConferenceCallName, true, message.IsGroupCall, message.CallCreatedTime, message.ReasonForCallDisconnection, message.ConferenceCallId, message.AccountId, 0.0f));

                _log.Info("2I.SendRingingSession: SenderId:{0} ", message.SenderId);
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Marks the caller as InCall in ActiveVoiceCallList and sends SessionAccept from this
        /// device back to the caller's device.
        /// </summary>
        public async Task AcceptJingleSession(JingleMessage message)
        {
            try
            {
                accountSettings = new AccountSettings(message.AccountId);
                SaveActiveVoiceCallListToDic(message.SenderDeviceId, message.Sid, message.Initiator, accountSettings.DeviceId, DateTimeOffset.UtcNow.UtcDateTime, DateTimeOffset.UtcNow.UtcDateTime, CallState.InCall);
                var deviceId = accountSettings.DeviceId;
                ActorSystemRefs.AccountManager.Tell(new JingleMessage(message.AccountId, message.Initiator, message.RecipientIds, null, deviceId, message.SenderDeviceId, CallActionType.SessionAccept
                    , message.CallType, message.VoiceCallType, message.DisplayName, message.Sid, message.ConferenceRoomNumber, message.ConferenceCallName, true, message.IsGroupCall, message.CallCreatedTime, message.ReasonForCallDisconnection, message.ConferenceCallId, message.AccountId, 0.0f));
                _log.Info("3I.AcceptJingleSession: AcceptedUserDevice:{0}, Initiator:{1} ", deviceId, message.Initiator);

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Tells the inviter that this device accepts the conference, using whichever
        /// accountSettings was loaded last for the device id.
        /// </summary>
        public async Task AcceptConferenceCallSession(JingleMessage message, string Initiator)
        {
            try
            {
                var deviceId = accountSettings.DeviceId;
                ActorSystemRefs.AccountManager.Tell(new JingleMessage(message.AccountId, message.Initiator, message.RecipientIds, null,
                    deviceId, message.SenderDeviceId, CallActionType.ConfrenceCallAccepted
                    , message.CallType, message.VoiceCallType, message.DisplayName, message.Sid, message.ConferenceRoomNumber, message.ConferenceCallName, true, message.IsGroupCall, message.CallCreatedTime, message.ReasonForCallDisconnection, message.ConferenceCallId, message.AccountId, 0.0f));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends ConferenceRejected. The reason carried is the one already in the message, which is
        /// ConferenceEnded when called from ConferenceCallRequest.
        /// </summary>
        public async Task RejectConferenceCallSession(JingleMessage message)
        {
            try
            {
                var deviceId = accountSettings.DeviceId;
                ActorSystemRefs.AccountManager.Tell(new JingleMessage(message.AccountId, message.Initiator, message.RecipientIds, null,
                    deviceId, message.SenderDeviceId, CallActionType.ConferenceRejected
                    , message.CallType, message.VoiceCallType, message.DisplayName, message.Sid, message.ConferenceRoomNumber, message.ConferenceCallName, true, message.IsGroupCall, message.CallCreatedTime, message.ReasonForCallDisconnection, message.ConferenceCallId, message.AccountId, 0.0f));
            }
            catch (Exception) { }
        }

        public async Task SendRequestConferenceCallSession(JingleMessage callerArguments)
        {
        }


        /// <summary>
        /// Sends SessionTerminate with the given reason and a call type derived from the current
        /// state. The mapping differs from GetVoiceCallType: here a dialling state gives MissedCall
        /// or UnansweredCall, and an incoming state gives OutGoingCall or JoinedCall.
        /// </summary>
        public async Task TerminateJingleSession(JingleMessage message, CallDisconnectedReason callDisconnectReason)
        {
            try
            {
                CallType CallType = CallType.OutGoingCall;
                // States not listed, such as Idle or JingleCallAccepted, keep OutGoingCall.
                switch (SharedUtils.CurrentCallState)
                {
                    case CallState.JingleDialing:
                    case CallState.IaxDialling:

                        if (message.VoiceCallType == VoiceCallType.OneToOne)
                        {
                            CallType = CallType.MissedCall;
                        }
                        else
                        {
                            CallType = CallType.UnansweredCall;
                        }

                        break;
                    case CallState.IaxIncoming:
                    case CallState.JingleIncoming:

                        if (message.VoiceCallType == VoiceCallType.OneToOne)
                        {
                            CallType = CallType.OutGoingCall;
                        }
                        else
                        {
                            CallType = CallType.JoinedCall;
                        }
                        break;
                    case CallState.InCall:
                        if (message.VoiceCallType == VoiceCallType.OneToOne)
                        {
                            if (message.Initiator == message.AccountId)
                            {
                                CallType = CallType.OutGoingCall;
                            }
                            else
                            {
                                CallType = CallType.IncomingCall;
                            }
                        }
                        else
                        {
                            CallType = CallType.JoinedCall;
                        }
                        break;
                }


                var jingleMessage = new JingleMessage(message.AccountId, message.Initiator, message.RecipientIds, null,
                     accountSettings.DeviceId, message.SenderDeviceId, CallActionType.SessionTerminate
                           , CallType, message.VoiceCallType, message.DisplayName, message.Sid, message.ConferenceRoomNumber, message.ConferenceCallName, true, message.IsGroupCall, message.CallCreatedTime, callDisconnectReason, message.ConferenceCallId, message.AccountId, 0.0f);
                ActorSystemRefs.AccountManager.Tell(jingleMessage);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Chooses the call type for the local log. Dialling gives OutGoingCall or JoinedCall,
        /// incoming-only gives MissedCall or UnansweredCall, and InCall depends on who initiated.
        /// Example: InCall, one-to-one, Initiator equals AccountId, gives OutGoingCall.
        /// </summary>
        private CallType GetVoiceCallType(JingleMessage message)
        {
            CallType CallType = CallType.OutGoingCall;

            switch (SharedUtils.CurrentCallState)
            {
                case CallState.JingleDialing:
                case CallState.IaxDialling:

                    if (message.VoiceCallType == VoiceCallType.OneToOne)
                    {
                        CallType = CallType.OutGoingCall;
                    }
                    else
                    {
                        CallType = CallType.JoinedCall;
                    }

                    break;
                case CallState.IaxIncoming:
                case CallState.JingleIncoming:

                    if (message.VoiceCallType == VoiceCallType.OneToOne)
                    {

                        CallType = CallType.MissedCall;

                    }
                    else
                    {
                        CallType = CallType.UnansweredCall;
                    }
                    break;
                case CallState.InCall:
                    if (message.VoiceCallType == VoiceCallType.OneToOne)
                    {
                        if (message.Initiator == message.AccountId)
                        {
                            CallType = CallType.OutGoingCall;
                        }
                        else
                        {
                            CallType = CallType.IncomingCall;
                        }
                    }
                    else
                    {
                        CallType = CallType.JoinedCall;
                    }
                    break;
            }


            return CallType;
        }

        /// <summary>
        /// Records or updates an active call for an opponent user. A new opponent is stored under
        /// their user id. An existing one is copied into a fresh entry stored under sessionId.
        /// </summary>
        public void SaveActiveVoiceCallListToDic(String oppenetDeviceId, string sessionId, String oppentUserId, String sessionIntiatorDeviceId, DateTimeOffset callStartTime, DateTimeOffset callEndTime, CallState userCallState = CallState.JingleDialing)
        {
            try
            {
                ActiveVoiceCalls ActiveVoiceCall = new ActiveVoiceCalls();
                if (ActiveVoiceCallList != null)
                {
                    // Every value is cast to ActiveVoiceCalls; a value of another type throws and
                    // is swallowed by the catch.
                    var recorded = ActiveVoiceCallList.Where(x => ((ActiveVoiceCalls)x.Value).OpponentUserId == oppentUserId);
                    if (recorded.Any())
                    {

                        // The same new object is filled on each pass, so with several matches the
                        // last match's fields end up stored under sessionId, with the new call
                        // state.
                        foreach (var item in recorded.ToList())
                        {
                            ActiveVoiceCall.OpponentDeviceId = ((ActiveVoiceCalls)item.Value).OpponentDeviceId;
                            ActiveVoiceCall.Sid = ((ActiveVoiceCalls)item.Value).Sid;
                            ActiveVoiceCall.OpponentUserId = ((ActiveVoiceCalls)item.Value).OpponentUserId;
                            ActiveVoiceCall.IntiatorDeviceId = ((ActiveVoiceCalls)item.Value).IntiatorDeviceId;
                            ActiveVoiceCall.CallState = userCallState;

                            ActiveVoiceCallList[sessionId] = ActiveVoiceCall;
                        }

                        return;
                    }

                    ActiveVoiceCall.OpponentDeviceId = oppenetDeviceId;
                    ActiveVoiceCall.Sid = sessionId;
                    ActiveVoiceCall.OpponentUserId = oppentUserId;
                    ActiveVoiceCall.IntiatorDeviceId = sessionIntiatorDeviceId;
                    ActiveVoiceCall.CallState = userCallState;
                    // Keyed by opponent user id here, unlike the sessionId key in the branch
                    // above.
                    if (ActiveVoiceCallList.ContainsKey(oppentUserId))
                    {
                        ActiveVoiceCallList[oppentUserId] = ActiveVoiceCall;
                    }
                    else
                    {
                        ActiveVoiceCallList.Add(oppentUserId, ActiveVoiceCall);
                    }

                }

            }

            catch (Exception) { }

        }
        /// <summary>
        /// Removes entries for a user that are still dialling or incoming, using each entry's Sid
        /// as the key. Dictionary.Remove on a key that is not present just returns false.
        /// </summary>
        private void RemoveActiveVoiceCall(string userId)
        {
            try
            {
                if (ActiveVoiceCallList != null)
                {
                    var recorded = ActiveVoiceCallList.Where(x => ((ActiveVoiceCalls)x.Value).OpponentUserId == userId);
                    if (recorded != null)
                    {

                        foreach (var item in recorded.ToList())
                        {
                            var sessionId = ((ActiveVoiceCalls)item.Value).Sid;
                            var callState = ((ActiveVoiceCalls)item.Value).CallState;

                            switch (callState)
                            {

                                case CallState.JingleDialing:
                                case CallState.JingleIncoming:
                                    ActiveVoiceCallList.Remove(sessionId);
                                    break;
                            }
                        }

                    }

                }

            }

            catch (Exception) { }

        }

    }
}
