/*
 * Bridges one account's device session between the local actor system and the messaging server.
 * The constructor picks one transport from the account's protocol mode: a DotNettyClient over http
 * or a SignalRClient over https. Every outgoing handler builds a request and gives it to whichever
 * of the two is non-null, so with any other mode nothing is sent. Server replies arrive as
 * BaseResponse messages and server pushes as PushedEvent messages. Both are turned into messages
 * for the sibling localstorage, messaging and cloudStorage actors, or fanned out to actors
 * registered through the subscribe messages. A successful authentication replays locally queued
 * sends, while device-removal and wipe events delete local data and terminate the actor system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using ESS.ServerClient.Core.Events;
using Newtonsoft.Json;
using Serilog;
using DateTimeExtensions = Landatro.CSuite.Core.DateTimeExtensions;
using File = System.IO.File;
using FriendType = Landatro.CSuite.Core.FriendType;
using Message = Landatro.CSuite.SharedClient.Models.Message;
using MessageType = Landatro.CSuite.Core.Requests.MessageType;
using Path = System.IO.Path;
using SendMessageResponseV1 = Landatro.CSuite.Core.Requests.SendMessageResponseV1;
using MarkMessageAsSeenResponseV1 = Landatro.CSuite.Core.Requests.MarkMessageAsSeenResponseV1;
using IncomingMessageV1 = Landatro.CSuite.Core.Events.IncomingMessageV1;
using RemoveUserDeviceResponse = Landatro.CSuite.Core.Requests.RemoveUserDeviceResponse;
using DeliveryNotification = Landatro.CSuite.Core.Events.DeliveryNotification;
using JingleEventV1 = Landatro.CSuite.Core.Events.JingleEventV1;
using MessageTrackEvent = Landatro.CSuite.Core.Events.MessageTrackEvent;
using IsTypingNotification = Landatro.CSuite.Core.Events.IsTypingNotification;
using IncomingFriendsPageV1 = Landatro.CSuite.Core.Events.IncomingFriendsPageV1;
using IncomingFriendsInfoPageV1 = Landatro.CSuite.Core.Events.IncomingFriendsInfoPageV1;
using IncomingServerEvent = Landatro.CSuite.Core.Events.IncomingServerEvent;
using SeenNotification = Landatro.CSuite.Core.Events.SeenNotification;
using GroupChangedNotificationV1 = Landatro.CSuite.Core.Events.GroupChangedNotificationV1;
using OfflineMissedEventV1 = ESS.ServerClient.Core.Events.OfflineMissedEventV1;
using IncomingAdminEvent = Landatro.CSuite.Core.Events.IncomingAdminEvent;
using CreateGroupChatResponse = Landatro.CSuite.Core.Requests.CreateGroupChatResponse;
using AddParticipantsResponse = Landatro.CSuite.Core.Requests.AddParticipantsResponse;
using KickParticipantsResponse = Landatro.CSuite.Core.Requests.KickParticipantsResponse;
using LeaveGroupResponse = Landatro.CSuite.Core.Requests.LeaveGroupResponse;
using MakeAsAdminResponse = Landatro.CSuite.Core.Requests.MakeAsAdminResponse;
using GetGroupsResponseV1 = Landatro.CSuite.Core.Requests.GetGroupsResponseV1;
using RemoveGroupResponse = Landatro.CSuite.Core.Requests.RemoveGroupResponse;
using EditGroupNameResponse = Landatro.CSuite.Core.Requests.EditGroupNameResponse;
using SendClientEventResponse = Landatro.CSuite.Core.Requests.SendClientEventResponse;
using SendMessageTrackEventResponse = Landatro.CSuite.Core.Requests.SendMessageTrackEventResponse;
using TrackEventType = Landatro.CSuite.Core.Events.TrackEventType;
using ClientEventType = Landatro.CSuite.Core.Requests.ClientEventType;
using UserStatus = Landatro.CSuite.Core.Requests.UserStatus;
using ServerEventType = Landatro.CSuite.Core.Events.ServerEventType;
using SendClientEventRequest = Landatro.CSuite.Core.Requests.SendClientEventRequest;
using ProfilePicInfo = Landatro.CSuite.Core.Entities.ProfilePicInfo;
using ClientEvent = Landatro.CSuite.Core.Events.ClientEvent;
using DeleteMessageForEveryOne = Landatro.CSuite.Core.Entities.DeleteMessageForEveryOne;
using Errors = Landatro.CSuite.Core.Requests.Errors;
using LastSeenInfo = Landatro.CSuite.Core.Entities.LastSeenInfo;
using Presence = Landatro.CSuite.Core.Presence;
using SharedUtils = Landatro.CSuite.SharedClient.Helpers.SharedUtils;
using DeviceInfo = Landatro.CSuite.Core.Entities.DeviceInfo;
using PushedEvent = Landatro.CSuite.Core.Events.PushedEvent;
using ChangesType = Landatro.CSuite.Core.Events.ChangesType;
using AdminEventType = Landatro.CSuite.Core.Events.AdminEventType;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// One instance serves one user and device. Its handlers are registered once, from the
    /// constructor through Ready. Akka builds a new instance on restart, so every field below
    /// starts from its initializer again after a restart.
    /// </summary>
    public class ConnectionActor : ReceiveActor
    {
        /// <summary>
        /// Akka's logger for this actor. Other code here writes through Serilog's static Log
        /// instead, so messages go to two logging pipelines.
        /// </summary>
        private readonly ILoggingAdapter _log = Context.GetLogger();
        /// <summary>
        /// Set only in protocol mode 1. Every send handler checks it for null before use, which is
        /// what lets the same handler serve either transport.
        /// </summary>
        private DotNettyClient client;
        /// <summary>
        /// Set only in protocol mode 2. When both this and client stay null, requests are built and
        /// then dropped.
        /// </summary>
        private SignalRClient signalRClient;
        /// <summary>
        /// Token given at construction. GetHashValue turns it into the authentication password, and
        /// PostStop clears it.
        /// </summary>
        private string accessToken = string.Empty;
        /// <summary>
        /// This field and the four below it start empty. They are overwritten from
        /// ActorSystemRefs.ConnectionHeaders each time an authentication request is built, and a
        /// missing header leaves the field null, not empty.
        /// </summary>
        private string messageToken = string.Empty;
        private string platform = string.Empty;
        private string version = string.Empty;
        private string voiceToken = string.Empty;
        private string deviceName = string.Empty;
        /// <summary>
        /// Held as text and converted with Convert.ToInt32 while authenticating. It must therefore
        /// contain a decimal integer: an empty string makes that conversion throw FormatException.
        /// </summary>
        private string TenantId = string.Empty;
        /// <summary>
        /// Sender device id put on nearly every outgoing request. PostStop clears it.
        /// </summary>
        private string deviceId;
        private string userID;
        private string libVersion = string.Empty;
        /// <summary>
        /// Set true only after an OK authentication response, and set false in PostStop. Nothing
        /// here sets it false when the network drops.
        /// </summary>
        public bool IsConnected;
        /// <summary>
        /// Actor context captured in the constructor. The OK authentication branch uses it to tell
        /// the parent that the session is connected.
        /// </summary>
        private IActorContext context;
        /// <summary>
        /// Limits the license notice shown on an OK authentication to once per actor instance. A
        /// restart builds a new instance with it false again.
        /// </summary>
        private bool IsGracePeriodReached;
        /// <summary>
        /// Actors told about every connection state change. It is a HashSet, so subscribing the
        /// same actor twice has no further effect.
        /// </summary>
        protected HashSet<IActorRef> ConnectionSubscribers = new HashSet<IActorRef>();
        /// <summary>
        /// Presence subscribers keyed by the user id of the watched friend. The key is removed when
        /// its last subscriber leaves, so a present key always has at least one subscriber.
        /// </summary>
        protected Dictionary<string, HashSet<IActorRef>> LiveEventSubscribers = new Dictionary<string, HashSet<IActorRef>>();
        /// <summary>
        /// Typing subscribers keyed by group id for group chats, or by the other user's id for
        /// one-to-one chats. This matches the key chosen when an IsTypingNotification arrives.
        /// </summary>
        protected Dictionary<string, HashSet<IActorRef>> TypingEventSubscribers = new Dictionary<string, HashSet<IActorRef>>();
        /// <summary>
        /// Reference time for the 10-second window checked on RemoteNotificationReceived. It is set
        /// when the instance is created.
        /// </summary>
        private DateTimeOffset lastRemoteNotificationTime = DateTimeOffset.Now;

        /// <summary>
        /// Builds the transport before storing the identity fields. Message handlers only run after
        /// the constructor returns, so they always see both the transport and the fields.
        /// </summary>
        public ConnectionActor(string url, string userid, string token, string device, string tenantId)
        {
            // Settings are read again on every construction. A restart after SwitchProtocolMode
            // therefore picks up a newly chosen mode.
            var settings = new AccountSettings(userid);
            if (settings.SelectedProtocolMode == 1)
            {
                // In mode 1 only an https URL is rewritten; an http URL is used as given.
                if (url.Contains("https://"))
                {
                    try
                    {
                        // Setting Port to -1 drops any explicit port, so the default port of the
                        // new scheme applies. For example, an https URL on port 8443 becomes an
                        // http URL with no port in its text.
                        var uri = new UriBuilder(url)
                        {
                            Scheme = Uri.UriSchemeHttp, 
                            Port = -1
                        };
                        url = uri.Uri.ToString();
                    }
                    catch (Exception e)
                    {
                        // A URL that UriBuilder cannot parse is logged and left unchanged, and the
                        // client is then built from the original text.
                        Log.Error("Exception at converting URL https to http.UserId:{0}", userid);
                    }
                }                
                // The client gets this actor's Self so that it can deliver server responses and
                // pushes back to this actor as messages.
                client = new DotNettyClient(url, Context.Self, tenantId);
                // Blocks the constructor until the first connect task finishes. A failure comes
                // out as an AggregateException, and actor creation then fails.
                client.ConnectAsync().Wait();
            }
            else if (settings.SelectedProtocolMode == 2)
            {
                // In mode 2 the URL is rewritten to https whatever its scheme was, again dropping
                // any explicit port.
                try
                {
                    var uri = new UriBuilder(url)
                    {
                        Scheme = Uri.UriSchemeHttps, 
                        Port = -1 
                    };
                    url = uri.Uri.ToString();
                }
                catch (Exception e)
                {
                    Log.Error("Exception at converting URL http to https.UserId:{0}", userid);
                }
                // The hub name is joined directly to the URL text. A rebuilt URI with an empty
                // path ends in a slash, so the hub sits directly under the root.
                signalRClient = new SignalRClient($"{url}esscommshub", userid, Context.Self, device, tenantId);
            }
            // Stored after the transport is created. PostStop blanks all of them again.
            deviceId = device;
            TenantId = tenantId;
            userID = userid;
            accessToken = token;
            // Keeps the context for later use from the OK authentication branch.
            context = Context;
            // Registers all message handlers. No handler exists before this call.
            Ready();
        }

        /// <summary>
        /// Produces the password sent in the authentication request. A null or empty token, or any
        /// exception while hashing, gives back the token unchanged.
        /// </summary>
        private string GetHashValue(string token)
        {
            try
            {
                if (!string.IsNullOrEmpty(token))
                {
                    // The SHA-512 instance is disposed once the single digest has been computed.
                    using (var hashing = new System.Security.Cryptography.SHA512Managed())
                    {
                        // A new GUID is appended on each call, so two calls with the same token
                        // hash different input and return different strings.
                        var modifiedTkn = token + Guid.NewGuid();
                        // The combined text is encoded as UTF-8 before hashing, which gives a
                        // 64-byte digest.
                        var shaVal = hashing.ComputeHash(System.Text.Encoding.UTF8.GetBytes(modifiedTkn));
                        // The digest bytes are decoded as UTF-8 text to form the returned string.
                        return System.Text.Encoding.UTF8.GetString(shaVal);
                    }
                }

                // Reached only for a null or empty token, which is passed through as it is.
                return token;
            }
            catch (Exception e)
            {

                // Any failure of the hashing classes falls back to the raw token.
                return token;
            }
        }

        /// <summary>
        /// Akka's ReceiveActor tries handlers in the order they are registered. The two typed
        /// handlers must stay ahead of Receive&lt;object&gt;, or that catch-all would take every
        /// message.
        /// </summary>
        private void Ready()
        {
            // Every server reply type derives from BaseResponse and goes through one dispatcher.
            Receive<BaseResponse>(obj => { HandleBaseResponse(obj); });
            // Every server push derives from PushedEvent and goes through one dispatcher.
            Receive<PushedEvent>(obj => { HandlePushedEvent(obj); });
            // Dispatch here uses the simple type name, and the matching case then casts with as. A
            // message whose name matches no case is consumed and dropped, because this catch-all
            // accepts every object.
            Receive<object>(obj =>
            {
                // Type names are compared without their namespace, so FetchFriends is written with
                // its full namespace only in nameof. The match is by simple name alone.
                switch (obj.GetType().Name)
                {
                    case nameof(NetworkConnected):
                        HandleNetworkConnected(obj as NetworkConnected);
                        break;
                    case nameof(NetworkDisconnected):
                        HandleNetworkDisconnected(obj as NetworkDisconnected);
                        break;
                    // Reconnects when a remote (push) notification comes in while the app may have
                    // been idle.
                    case nameof(RemoteNotificationReceived):
                        if (client != null)
                        {
                            // Logs the DotNetty channel state before any decision, for diagnostics
                            // only.
                            _log.Info("Is Channel Active:{0}", client.IsChannelActive.ToString());
                        }
                        var Now = DateTimeOffset.Now;
                        TimeSpan difference = Now.Subtract(lastRemoteNotificationTime);
                        // Example: 12 seconds after lastRemoteNotificationTime, both transports
                        // are told to reconnect. At 4 seconds only an inactive DotNetty channel is
                        // reconnected, and SignalR is left alone.
                        if (difference.TotalSeconds > 10)
                        {
                            if (client != null)
                            {
                                // The connect task is not awaited, so the actor goes on to its
                                // next message while connecting.
                                client.ConnectAsync();
                            }
                            if (signalRClient != null)
                            {
                                // Restarts the SignalR connection. The call is not awaited here.
                                signalRClient.Start();
                            }
                        }
                        else
                        {
                            if (client != null)
                            {
                                // Inside the window, a DotNetty channel that is still active is
                                // left as it is, so a live connection is not torn down.
                                if (!client.IsChannelActive)
                                {
                                    if (client != null)
                                    {
                                        client.ConnectAsync();
                                    }
                                }
                            }
                        }
                        break;
                    // This case and the ones after it forward to handlers that build server
                    // requests or update local state.
                    case nameof(FetchAccountInfo):
                        HandleFetchAccountInfo(obj as FetchAccountInfo);
                        break;
                    case nameof(SendDeviceMessage):
                        HandleSendDeviceMessage(obj as SendDeviceMessage);
                        break;
                    case nameof(MyMessageSyncAck):
                        HandleMyMessageSyncAck(obj as MyMessageSyncAck);
                        break;
                    case nameof(SendFriendsReceivedPageAck):
                        HandleSendFriendsReceivedPageAck(obj as SendFriendsReceivedPageAck);
                        break;
                    case nameof(SendServerEventAck):
                        HandleSendServerEventAck(obj as SendServerEventAck);
                        break;
                    case nameof(SendAdminEventAck):
                        HandleSendAdminEventAck(obj as SendAdminEventAck);
                        break;
                    case nameof(SendDeviceDeleteRequest):
                        HandleSendDeviceDeleteRequest(obj as SendDeviceDeleteRequest);
                        break;
                    case nameof(JingleMessage):
                        HandleJingleMessage(obj as JingleMessage);
                        break;
                    case nameof(SendAuthenticationRequestMessage):
                        HandleSendAuthenticationRequestMessage(obj as SendAuthenticationRequestMessage);
                        break;
                    case nameof(SendMessageAcknowledgement):
                        HandleSendMessageAcknowledgement(obj as SendMessageAcknowledgement);
                        break;
                    case nameof(Landatro.CSuite.Core.Messages.FetchFriends):
                        HandleFetchFriends(obj as Landatro.CSuite.Core.Messages.FetchFriends);
                        break;
                    case nameof(MarkMessageAsSeen):
                        HandleMarkMessageAsSeen(obj as MarkMessageAsSeen);
                        break;
                    case nameof(CreateGroupRequest):
                        HandleCreateGroupRequestMessage(obj as CreateGroupRequest);
                        break;
                    case nameof(AddParticipant):
                        HandleAddParticipantRequest(obj as AddParticipant);
                        break;
                    case nameof(KickParticipants):
                        HandleKickParticipantsRequest(obj as KickParticipants);
                        break;
                    case nameof(MakeOrRemoveAsGroupAdminMessage):
                        HandleMakeOrRemoveAsGroupAdminRequest(obj as MakeOrRemoveAsGroupAdminMessage);
                        break;
                    case nameof(LeaveGroup):
                        HandleLeaveGroupRequest(obj as LeaveGroup);
                        break;
                    case nameof(RemoveGroup):
                        HandleRemoveGroupRequest(obj as RemoveGroup);
                        break;
                    case nameof(SendFileTrack):
                        HandleFileTrackRequest(obj as SendFileTrack);
                        break;
                    case nameof(ProfileChanged):
                        HandleProfileChangeRequest(obj as ProfileChanged);
                        break;
                    case nameof(SendGroupChangedEventAck):
                        HandleSendGroupChangedEventAck(obj as SendGroupChangedEventAck);
                        break;
                    case nameof(SendTrackEventAck):
                        HandleSendTrackEventAck(obj as SendTrackEventAck);
                        break;
                    case nameof(CustomUserStatus):
                        HandleUserStatusRequest(obj as CustomUserStatus);
                        break;
                    // Registers an actor that will receive SendConnectionResponse on every change
                    // of authentication state.
                    case nameof(SubscribeToConnection):
                        var message = obj as SubscribeToConnection;
                        ConnectionSubscribers.Add(message.Subscriber);
                        break;
                    case nameof(SubscribeToLiveEvent):
                        var message14 = obj as SubscribeToLiveEvent;
                        // The first subscriber for a friend creates the set. Later subscribers are
                        // added to it, and duplicates are ignored by the HashSet.
                        if (LiveEventSubscribers.ContainsKey(message14.Friend))
                        {
                            LiveEventSubscribers[message14.Friend].Add(message14.Subscriber);
                        }
                        else
                        {
                            LiveEventSubscribers[message14.Friend] = new HashSet<IActorRef>();
                            LiveEventSubscribers[message14.Friend].Add(message14.Subscriber);
                        }
                        break;
                    case nameof(UnsubscribeFromLiveEvent):
                        var message15 = obj as UnsubscribeFromLiveEvent;
                        // Unsubscribing from an unknown friend does nothing.
                        if (!LiveEventSubscribers.ContainsKey(message15.Friend))
                        {
                            break;
                        }
                        LiveEventSubscribers[message15.Friend].Remove(message15.Subscriber);
                        // Empty sets are removed, so a present key in HandleUserLivePresenceEvent
                        // always means there is someone to notify.
                        if (LiveEventSubscribers[message15.Friend].Count == 0)
                        {
                            LiveEventSubscribers.Remove(message15.Friend);
                        }
                        break;
                    // Same scheme as live events. The Friend key must be the group id for a group
                    // chat, or the sender's user id, to match incoming typing notifications.
                    case nameof(SubscribeToTypingEvent):
                        var message16 = obj as SubscribeToTypingEvent;
                        if (TypingEventSubscribers.ContainsKey(message16.Friend))
                        {
                            TypingEventSubscribers[message16.Friend].Add(message16.Subscriber);
                        }
                        else
                        {
                            TypingEventSubscribers[message16.Friend] = new HashSet<IActorRef>();
                            TypingEventSubscribers[message16.Friend].Add(message16.Subscriber);
                        }
                        break;
                    case nameof(UnsubscribeFromTypingEvent):
                        var message17 = obj as UnsubscribeFromTypingEvent;
                        // An unknown key is ignored. An emptied set is removed so that later
                        // ContainsKey checks skip the fan-out.
                        if (!TypingEventSubscribers.ContainsKey(message17.Friend))
                        {
                            break;
                        }
                        TypingEventSubscribers[message17.Friend].Remove(message17.Subscriber);
                        if (TypingEventSubscribers[message17.Friend].Count == 0)
                        {
                            TypingEventSubscribers.Remove(message17.Friend);
                        }
                        break;
                    case nameof(ProfileRemoved):
                        HandleProfileRemoveRequestToServer(obj as ProfileRemoved);
                        break;
                    // Records the reported state in the shared per-user dictionary and relays it
                    // to every connection subscriber as a new message instance.
                    case nameof(SendConnectionResponse):
                        var conMsg = obj as SendConnectionResponse;
                        // SharedUtils.DicAuthStatus is static and keyed by user id, so other parts
                        // of the app read this account's state from it.
                        SharedUtils.DicAuthStatus[userID] = conMsg.IsConnected;
                        foreach (var subscriber in ConnectionSubscribers)
                        {
                            subscriber.Tell(new SendConnectionResponse(conMsg.IsConnected));
                        }
                        break;
                    case nameof(SendLastSeenRequest):
                        HandleSendLastSeenRequest(obj as SendLastSeenRequest);
                        break;
                    case nameof(SendAppStateMessage):
                        HandleSendAppStateMessage(obj as SendAppStateMessage);
                        break;
                    case nameof(SendIsTypingMessage):
                        HandleSendIsTypingMessage(obj as SendIsTypingMessage);
                        break;
                    case nameof(EditGroupName):
                        HandleEditGroupNameRequest(obj as EditGroupName);
                        break;
                    case nameof(DeleteMessageForAll):
                        HandleDeleteMessageForEveryOneRequest(obj as DeleteMessageForAll);
                        break;
                    // Disposes whichever transport exists and then restarts this actor. The new
                    // instance's constructor reads SelectedProtocolMode again and builds the other
                    // transport if the setting has changed.
                    case nameof(SwitchProtocolMode):
                        // Akka's default PreRestart calls PostStop, which disposes the transports
                        // a second time and marks this user as not authenticated.
                        if (client != null)
                        {
                            client.Dispose();
                        }
                        if (signalRClient != null)
                        {
                            signalRClient.Dispose();
                        }
                        ((IInternalActorRef)Self).Restart(new Exception("Mode Changed"));
                        break;
                }
            });
        }

        /// <summary>
        /// Sorts server replies by their simple type name. Most branches turn a reply into a
        /// message for the sibling localstorage actor, and reply types without a case are ignored.
        /// </summary>
        private void HandleBaseResponse(BaseResponse message)
        {
            // Writes every reply to the console before dispatch.
            Console.WriteLine(message);
            switch (message.GetType().Name)
            {
                // Authentication reply. Its error code decides whether the session goes live, the
                // device is wiped, or the actor shuts down.
                case nameof(AuthenticationResponseV1):
                    var response = message as AuthenticationResponseV1;
                    if (response != null)
                    {
                        // Logs the device id and the error code.
                        _log.Info("Authentication Response DeviceId:{0}:{1}", deviceId,
                            response.Error.ToString());
                        // Error codes without a case here, other than the ones listed, fall
                        // through with no action.
                        switch (message.Error)
                        {
                            // Success path, in order: an optional license notice, subscriber
                            // broadcast, shared state, parent notification, then replay of unsent
                            // messages, failed seen receipts and file-track events.
                            case Errors.OK:
                                // The license notice is shown only when this account is the one
                                // currently shown in the UI.
                                if (userID == ActorSystemRefs.ActiveAccount)
                                {
                                    // A non-empty Message on a successful reply is shown once,
                                    // with false as the last argument. The AccountLicenseReached
                                    // case passes true with the same call.
                                    if (!string.IsNullOrEmpty(response.Message))
                                    {
                                        if (!IsGracePeriodReached)
                                        {
                                            ActorSystemRefs.Navigation.ShowExpiryMessgae(response.Message, userID, "License Expired", false);
                                            IsGracePeriodReached = true;
                                        }
                                    }
                                }
                                // Clears a device-limit flag left by an earlier
                                // MaximumNoOfDevicesReached reply for this user.
                                if (SharedUtils.DicDeviceLimit.Count > 0 && SharedUtils.DicDeviceLimit.ContainsKey(userID))
                                {
                                    SharedUtils.DicDeviceLimit.Remove(userID);
                                }
                                foreach (var subscriber in ConnectionSubscribers)
                                {
                                    subscriber.Tell(new SendConnectionResponse(true));
                                }
                                // The shared flag and IsConnected are set only after the
                                // subscribers have been told.
                                SharedUtils.DicAuthStatus[userID] = true;
                                IsConnected = true;
                                // The parent learns the session is live only on this path.
                                context.Parent.Tell(Core.Messages.Connected.Instance);
                                // Replays messages stored as unsent, one device message at a time.
                                // Each entry is looked up again by its token, and entries missing
                                // from the local store are skipped.
                                var messages = RealmDatabase.GetUnsentMessages(userID);
                                if (messages != null && messages.Count > 0)
                                {
                                    foreach (var msg in messages)
                                    {
                                        var dbMessage = RealmDatabase.GetMessage(userID, msg.MessageToken);
                                        if (dbMessage != null)
                                        {
                                            // HasFlag is true if any one of these bits is set. A
                                            // Text message is sent at once. An Image message,
                                            // having none of the three bits, is sent only once its
                                            // status is FileUploaded, so a file still uploading is
                                            // not announced early.
                                            if (dbMessage.Type.HasFlag(MessageType.Text) ||
                                                dbMessage.Type.HasFlag(MessageType.Voice) ||
                                                dbMessage.Type.HasFlag(MessageType.Contact))
                                            {
                                                HandleSendMessage(dbMessage, msg);
                                            }
                                            else
                                            {
                                                if (dbMessage.Status == MessageStatus.FileUploaded)
                                                {
                                                    HandleSendMessage(dbMessage, msg);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Resends seen receipts that the server earlier rejected. Each
                                // stored message gets its own request with one token, stamped with
                                // the current UTC time.
                                var seenFailedMessages = RealmDatabase.GetSeenFailedSendingMessages(userID);
                                if (seenFailedMessages != null && seenFailedMessages.Count > 0)
                                {
                                    foreach (var msg in seenFailedMessages)
                                    {
                                        var dbMessage = RealmDatabase.GetMessage(userID, msg.MessageToken);
                                        if (dbMessage != null)
                                        {                                            
                                            // The seen receipt goes to the original sender of the
                                            // message, because that user is the one to be told it
                                            // was seen.
                                            var receiver = dbMessage.Sender;
                                            var tokenList = new List<string>();
                                            tokenList.Add(dbMessage.MessageToken);

                                            HandleMarkMessageAsSeen(new MarkMessageAsSeen(receiver,
                                                tokenList, DateTimeOffset.UtcNow));

                                        }
                                    }
                                }
                                // Sends each stored file-track event to the server. Each local row
                                // is deleted as soon as the request has been handed to the
                                // transport, without waiting for a reply.
                                var trackMessages = RealmDatabase.GetUnsentFileTrackMessages(userID);
                                foreach (var itm in trackMessages)
                                {
                                    var trckItm = new SendFileTrack(itm.FileTrackId, itm.SenderId, itm.Type, itm.Duration);
                                    HandleFileTrackRequest(trckItm);
                                    RealmDatabase.DeleteFileTrackItem(userID, itm.Id);
                                }
                                break;
                            // The server no longer knows this device. Subscribers are told the
                            // session is down before the local wipe begins.
                            case Errors.UserDeviceRemoved:
                                foreach (var subscriber in ConnectionSubscribers)
                                {
                                    subscriber.Tell(new SendConnectionResponse(false));
                                }
                                HandleRemoteWipe();
                                break;
                            // Too many devices are registered. The transports are closed and
                            // disposed, the actor stops, and the user is sent to the device list.
                            case Errors.MaximumNoOfDevicesReached:
                                foreach (var subscriber in ConnectionSubscribers)
                                {
                                    subscriber.Tell(new SendConnectionResponse(false));
                                }
                                if (client != null)
                                {
                                    // CloseAsync is not awaited before Dispose, so both run while
                                    // the close may still be in progress.
                                    client.CloseAsync();
                                    client.Dispose();
                                }
                                if (signalRClient != null)
                                {
                                    signalRClient.Stop();
                                    signalRClient.Dispose();
                                }
                                // Context.Stop only schedules the stop. The remaining lines of
                                // this case still run within the current message.
                                Context.Stop(Self);
                                // The flag stays set until a later OK authentication for this user
                                // removes it.
                                SharedUtils.DicDeviceLimit[userID] = true;
                                var settings = new AccountSettings(userID);
                                // The alert names the account's tenant name from AccountSettings.
                                var message2 =
                                    $"Your Devices Limit Reached.Please delete your old devices first to get authenticate with new device ( Account Name: {settings.TenantName} )";
                                ActorSystemRefs.NotificationActor.Tell(
                                    new NotifyAlertMessage(message2, userID));
                                // Navigation happens only when this account is the one shown in
                                // the UI. The single argument tells the device page why it was
                                // opened.
                                if (userID == ActorSystemRefs.ActiveAccount)
                                {
                                    ActorSystemRefs.Navigation.NavigateTo("DevicesInfoPage", new[]
                                    {
                                        "DevicesLimitReached"
                                    }, NavigationType.None);
                                }
                                break;
                            // The user was removed on the server. This is handled like a removed
                            // device: subscribers are told, then local data is wiped.
                            case Errors.UserRemoved:
                                foreach (var subscriber in ConnectionSubscribers)
                                {
                                    subscriber.Tell(new SendConnectionResponse(false));
                                }
                                HandleRemoteWipe();
                                break;
                            case Errors.AccountLicenseReached:
                                // A fresh AccountSettings for this user is read. If it already
                                // reports the license as expired, the handler returns, so repeated
                                // replies of this kind do nothing further.
                                var thisDevice = new AccountSettings(userID);                            
                                if (thisDevice.IsAccountLicenseExpired)
                                {
                                    return;
                                }
                                // The flag is set before teardown, so the guard above stops a
                                // second pass.
                                thisDevice.IsAccountLicenseExpired = true;                         
                                if (client != null)
                                {
                                    client.CloseAsync();
                                    client.Dispose();
                                }
                                if (signalRClient != null)
                                {
                                    signalRClient.Stop();
                                    signalRClient.Dispose();
                                }
                                // AccountManager is asked to stop this account's actors instead of
                                // this actor stopping itself.
                                ActorSystemRefs.AccountManager.Tell(new KillAccountActor(userID));
                                if (userID == ActorSystemRefs.ActiveAccount )
                                {
                                    // Clears the navigation stack so the user cannot go back into
                                    // the expired account.
                                    ActorSystemRefs.Navigation.NavigateTo("LicenseExpiredPage", new object[] { userID}, NavigationType.ClearStack);
                                }
                                // Shows the server's text as well, with true as the last flag, but
                                // only for the visible account and when text is present.
                                if (userID == ActorSystemRefs.ActiveAccount && !string.IsNullOrEmpty(response.Message))
                                {
                                    ActorSystemRefs.Navigation.ShowExpiryMessgae(response.Message, userID, "License Expired", true);
                                }
                                break;
                            // An open previous session is accepted with no action.
                            case Errors.PreviousSessionNotClosed:                                                           
                                break;

                        }
                    }

                    break;
                // The server stored the outgoing message. Only an OK reply changes local state,
                // and any other error leaves the stored status unchanged.
                case nameof(SendMessageResponseV1):
                    var res = message as SendMessageResponseV1;
                    if (res != null && res.Error == Errors.OK)
                    {                       
                        // Two updates go to local storage: the per-device delivery record and the
                        // overall message status. ActorRefs.NoSender means localstorage has no one
                        // to reply to.
                        Context.ActorSelection("../localstorage").Tell(new SaveDeviceMessage(res.ReceiverDeviceId,
                            res.MessageToken, MessageStatus.Sent), ActorRefs.NoSender);
                        Context.ActorSelection("../localstorage").Tell(new UpdateMessageStatus(res.MessageToken,
                            MessageStatus.Sent, DateTimeOffset.UtcNow), ActorRefs.NoSender);
                    }
                    break;
                // Result of a seen receipt sent by HandleMarkMessageAsSeen. Every token in the
                // reply is updated the same way.
                case nameof(MarkMessageAsSeenResponseV1):
                    var mres = message as MarkMessageAsSeenResponseV1;
                    if (mres != null)
                    {
                        if (mres.Success)
                        {
                            foreach (var token in mres.MessageToken)
                            {
                                // On success each token is stored as Seen, on the device record
                                // and on the message, with the current UTC time.
                                Context.ActorSelection("../localstorage").Tell(new SaveDeviceMessage(
                                    mres.ReceiverDeviceId,
                                    token, MessageStatus.Seen, DateTimeOffset.UtcNow), ActorRefs.NoSender);
                                Context.ActorSelection("../localstorage").Tell(
                                    new UpdateMessageStatus(token,
                                        MessageStatus.Seen, DateTimeOffset.UtcNow), ActorRefs.NoSender);
                            }
                        }
                        else
                        {
                            foreach (var token in mres.MessageToken)
                            {
                                // On failure each token is stored as SeenAckFail. This
                                // device-record update carries no time.
                                Context.ActorSelection("../localstorage").Tell(new SaveDeviceMessage(
                                    mres.ReceiverDeviceId,
                                    token, MessageStatus.SeenAckFail), ActorRefs.NoSender);
                                Context.ActorSelection("../localstorage").Tell(
                                    new UpdateMessageStatus(token,
                                        MessageStatus.SeenAckFail, DateTimeOffset.UtcNow), ActorRefs.NoSender);
                            }
                        }
                    }

                    break;
                // Reply types matched by name alone and deliberately ignored.
                case "SendJingleEventResponse":
                    break;                    
                case "GetMyAccountInfoResponse":
                    break;
                // The result of a device removal is passed to local storage together with the
                // removed device id, the current user and the server's error code.
                case nameof(RemoveUserDeviceResponse):
                    var dremres = message as RemoveUserDeviceResponse;
                    if (dremres != null)
                    {
                        Context.ActorSelection("../localstorage").Tell(new DeleteUserDevice(dremres.RemovedDeviceId, userID, message.Error));
                    }
                    break;
                case "SendVoiceCallLogResponse":
                    break;
                case nameof(CreateGroupChatResponse):
                    // Forwarded as it is, wrapped in a CreateGroupResponse. The cast result is not
                    // checked before it is wrapped.
                    var response1 = message as CreateGroupChatResponse;
                    Context.ActorSelection("../localstorage").Tell(new CreateGroupResponse(response1));
                    break;
                case nameof(AddParticipantsResponse):
                    // Forwarded only when the cast succeeds. The result carries the group id, the
                    // receiving device and the error code.
                    var res2 = message as AddParticipantsResponse;
                    if (res2 != null)
                    {
                        // The answer names no members: they are the ones picked, as for a new group.
                        Context.ActorSelection("../localstorage").Tell(new AddParticipantsResult(res2.GroupId,
                            res2.ReceiverDeviceId, res2.Error, SharedUtils.SelectedFriendItems.Select(f => new GroupChatParticipant { UserId = f.FriendId }).ToList()));
                    }

                    break;
                case nameof(KickParticipantsResponse):
                    // The server's list of removed participants is passed on, so local storage
                    // knows exactly whom to drop.
                    var res3 = message as KickParticipantsResponse;
                    if (res3 != null)
                    {
                        Context.ActorSelection("../localstorage").Tell(new KickParticipantsResult(res3.GroupId,
                            res3.ReceiverDeviceId, res3.Error, res3.RemovedParticipants));
                    }

                    break;
                case nameof(LeaveGroupResponse):
                    // The final false is passed with every reply-based leave result, as opposed to
                    // leave events pushed from the server.
                    var res4 = message as LeaveGroupResponse;
                    if (res4 != null)
                    {
                        Context.ActorSelection("../localstorage").Tell(new LeaveGroupResult(res4.GroupId,
                            res4.ReceiverDeviceId, res4.Error,res4.LeftByUserId, false));
                    }

                    break;
                case nameof(MakeAsAdminResponse):
                    // The participant affected by the admin change comes from the server reply.
                    var res5 = message as MakeAsAdminResponse;
                    if (res5 != null)
                    {
                        Context.ActorSelection("../localstorage").Tell(new MakeOrRemoveAsGroupAdminMessageResult(res5.GroupId,
                            res5.ReceiverDeviceId, res5.Error,res5.Participant));
                    }

                    break;
                // Group lists returned by the server are not processed here.
                case nameof(GetGroupsResponseV1):
                    break;
                case nameof(RemoveGroupResponse):
                    // Group removal results are forwarded with their error code whatever that code
                    // is.
                    var res7 = message as RemoveGroupResponse;
                    if (res7 != null)
                    {
                        Context.ActorSelection("../localstorage").Tell(new RemoveGroupResult(res7.GroupId,
                            res7.ReceiverDeviceId, res7.Error));
                    }

                    break;
                case nameof(EditGroupNameResponse):
                    var res8 = message as EditGroupNameResponse;
                    if (res8 != null)
                    {
                        // Only an accepted rename is applied locally. Any other error code leaves
                        // the stored name alone.
                        switch (res8.Error)
                        {
                            case Errors.OK:
                                // The event id is empty because this is a reply and not a pushed
                                // event. The author is the current user.
                                Context.ActorSelection("../localstorage").Tell(new EditGroupName (res8.GroupId, res8.GroupName, res8.ReceiverDeviceId ,String.Empty,userID));
                                break;
                            default:
                                break;
                        }
                    }

                    break;
                // Results of client events sent from this device: avatar, last-seen, status and
                // delete-for-all requests.
                case nameof(SendClientEventResponse):
                    var res9 = message as SendClientEventResponse;
                    if (res9 != null)
                    {
                        switch (res9.Type)
                        {
                            // Last-seen and avatar results are forwarded to local storage
                            // unchanged, whatever their error code.
                            case ClientEventType.LastSeenChange:
                            case ClientEventType.DeleteAvtar:
                                Context.ActorSelection("../localstorage").Tell(res9);
                                break;
                            case ClientEventType.CreateAvatar:
                                Context.ActorSelection("../localstorage").Tell(res9);
                                break;
                            case ClientEventType.UpdateAvatar:
                                Context.ActorSelection("../localstorage").Tell(res9);
                                break;
                            // Clears the local custom status only when the server accepted a reset
                            // to UserStatus.Default. Any other status, or an error, leaves the
                            // local status unchanged.
                            case ClientEventType.CreateCustomUserStatus:
                                if (res9.Error != Errors.OK)
                                    break;
                                var status = res9.Status;
                                if (status != UserStatus.Default)
                                    break;
                                Context.ActorSelection("../localstorage").Tell(new CustomUserStatus(string.Empty, null, false));
                                break;
                            // The same message is cast again to read the delete-for-all payload.
                            case ClientEventType.DeleteMessageTrackForAll:
                                var deleteMsgForAll = message as SendClientEventResponse;
                                switch (deleteMsgForAll.Error)
                                {
                                    case Errors.OK:
                                        // A reply with no Data has nothing to delete and is
                                        // skipped.
                                        if (deleteMsgForAll.Type != ClientEventType.DeleteMessageTrackForAll ||
                                            deleteMsgForAll.Data == null)
                                            break;

                                        // Data holds the JSON list of token and track-id pairs
                                        // that HandleDeleteMessageForEveryOneRequest serialized
                                        // when sending.
                                        var messageStatuses =
                                            JsonConvert.DeserializeObject<List<MessageTrackInfo>>(deleteMsgForAll
                                                .Data);
                                        Context.ActorSelection("../localstorage")
                                            .Tell(new DeleteMessageForAll(messageStatuses,
                                                deleteMsgForAll.ConversationFriendId, null));
                                        break;
                                }

                                break;
                            // Display name changes and client event errors are not acted on.
                            case ClientEventType.ChangedDisplayName:
                                break;
                            case ClientEventType.Error:
                                break;
                        }
                        
                    }

                    break;
                // Track event replies are ignored. The matching local rows were already deleted
                // when the events were sent.
                case nameof(SendMessageTrackEventResponse):
                    break;
            }
        }

        /// <summary>
        /// Acknowledges group-change events by id, so the server can mark them as received by this
        /// device.
        /// </summary>
        private void HandleSendGroupChangedEventAck(SendGroupChangedEventAck groupAck)
        {
            if (client != null)
            {
                // The event id list is copied into an array for the request. The same request
                // shape goes to whichever transport exists.
                client.SendRequest(new GroupChangedAcknowledgeRequestV1()
                {
                    SenderDeviceId = deviceId,
                    EventId = groupAck.EventIds.ToArray()
                });
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(new GroupChangedAcknowledgeRequestV1()
                {
                    SenderDeviceId = deviceId,
                    EventId = groupAck.EventIds.ToArray()
                });
            }
        }

        /// <summary>
        /// Acknowledges a single message-track event. The request carries both the user id and the
        /// device id.
        /// </summary>
        private void HandleSendTrackEventAck(SendTrackEventAck trackEventAck)
        {
            if (client != null)
            {
                client.SendRequest(new MessageTrackingEventReceivedAcknowledgeRequestV1(userID, deviceId,
                    new[] {trackEventAck.EventId}));
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(new MessageTrackingEventReceivedAcknowledgeRequestV1(userID, deviceId,
                    new[] { trackEventAck.EventId }));
            }
        }

        /// <summary>
        /// Tells the server that an avatar changed for a contact or a group. The client event type
        /// is UpdateAvatar and IsAvatar is set true.
        /// </summary>
        private void HandleProfileChangeRequest(ProfileChanged _profileRequest)
        {
            var cltReqst = new SendClientEventRequest();
            var info = new ProfilePicInfo();
            info.IsAvatar = true;
            // A contact's id goes in the user picture field, and any other friend type puts the id
            // in the group picture field.
            if (_profileRequest.Type == FriendType.Contact)
                info.UserProilePictureId = _profileRequest.UserId;
            else
                info.GroupIdProilePictureId = _profileRequest.UserId;
            // The picture info travels as a JSON string in the generic client event Data field.
            var json = JsonConvert.SerializeObject(info);
            cltReqst.Data = json;
            cltReqst.SenderUserId = userID;
            cltReqst.SenderDeviceId = deviceId;
            cltReqst.Type = ClientEventType.UpdateAvatar;
            if (client != null)
            {
                client.SendRequest(cltReqst);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(cltReqst);
            }
        }
        /// <summary>
        /// Sends a custom status text. Only the first status message's text is used, and an empty
        /// list sends null Data.
        /// </summary>
        private void HandleUserStatusRequest(CustomUserStatus userStatus)
        {
            var cltReqst = new SendClientEventRequest();
            cltReqst.Data = userStatus.StatusMsges.Select(f => f.StatusMsg).FirstOrDefault();
            // The sender user id comes from the message and not from this actor's userID.
            cltReqst.SenderUserId = userStatus.UserId;
            cltReqst.SenderDeviceId = deviceId;
            cltReqst.Type = ClientEventType.CreateCustomUserStatus;
            if (client != null)
            {
                client.SendRequest(cltReqst);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(cltReqst);
            }
        }
        /// <summary>
        /// Forwards a last-seen query or change. The client event type is chosen by the caller.
        /// </summary>
        private void HandleSendLastSeenRequest(SendLastSeenRequest lastSeen)
        {
            var cltRqst = new SendClientEventRequest();
            cltRqst.SenderDeviceId = deviceId;
            cltRqst.SenderUserId = lastSeen.SenderUserId;
            cltRqst.ReceiverUserId = lastSeen.ReceiverUserId;
            cltRqst.Type = lastSeen.Type;
            if (client != null)
            {
                client.SendRequest(cltRqst);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(cltRqst);
            }

        }
        /// <summary>
        /// Reports whether this device is online, stamped with the current UTC ticks. The caller's
        /// AppState becomes the client event type.
        /// </summary>
        private void HandleSendAppStateMessage(SendAppStateMessage message)
        {
            var info = new LastSeenInfo();
            info.DeviceId = deviceId;
            info.IsOnline = message.IsOnline;
            // UtcTicks counts 100-nanosecond intervals from the start of year 1. The receiving
            // side is expected to convert it back with the same scale.
            info.LastSeenTime = DateTimeOffset.UtcNow.UtcTicks;
            info.UserId = message.UserId;
            var cltRqst = new SendClientEventRequest();
            cltRqst.Data = JsonConvert.SerializeObject(info);
            cltRqst.SenderDeviceId = deviceId;
            cltRqst.Type = message.AppState;
            if (client != null)
            {
                client.SendRequest(cltRqst);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(cltRqst);
            }
        }
        /// <summary>
        /// Sends a typing indicator. A null message sends nothing.
        /// </summary>
        private void HandleSendIsTypingMessage(SendIsTypingMessage message)
        {
            var reqst = new SendIsTypingRequest();
            if (message != null)
            {
                // GroupId is passed through so that receivers can key the notification by group
                // instead of by sender.
                reqst.GroupId = message.GroupId;
                reqst.IsTyping = message.IsTyping;
                reqst.ReceiverUserId = message.ReceiverUserId;
                reqst.SenderDeviceId = deviceId;
                reqst.SenderUserId = message.SenderUserId;
                if (client != null)
                {
                    client.SendRequest(reqst);
                }
                if (signalRClient != null)
                {
                    signalRClient.SendRequest(reqst);
                }
            }
        }
        /// <summary>
        /// Sorts server pushes by their simple type name and turns each into local-storage updates,
        /// subscriber messages, or replies to the server.
        /// </summary>
        private void HandlePushedEvent(PushedEvent message)
        {
            switch (message.GetType().Name)
            {
                // The recipient's device received a message. EventId holds the message token, and
                // the server's CreatedAt is turned into UTC for both the device record and the
                // message status.
                case nameof(DeliveryNotification):

                    var maybeDelivered = message as DeliveryNotification;
                    if (maybeDelivered != null)
                    {
                        Context.ActorSelection("../localstorage").Tell(new SaveDeviceMessage(
                            maybeDelivered.SenderDeviceId, maybeDelivered.EventId, MessageStatus.Delivered,
                            DateTimeExtensions.GetDateTimeOffset(maybeDelivered.CreatedAt).UtcDateTime));
                        Context.ActorSelection("../localstorage").Tell(
                            new UpdateMessageStatus(
                                maybeDelivered.EventId, MessageStatus.Delivered, DateTimeExtensions.GetDateTimeOffset(maybeDelivered.CreatedAt).UtcDateTime));
                    }

                    break;
                // New chat messages go through HandleIncomingMessage, which also removes
                // duplicates.
                case nameof(IncomingMessageV1):
                    var incomingMessage = message as IncomingMessageV1;
                    HandleIncomingMessage(incomingMessage);
                    break;                
                case nameof(IsTypingNotification):
                    // Typing notifications are routed by group id when one is present, otherwise
                    // by the sender's user id, the same keys used by SubscribeToTypingEvent.
                    var notification = message as IsTypingNotification;
                    var id = string.Empty;
                    if (!string.IsNullOrEmpty(notification.GroupId))
                        id = notification.GroupId;
                    else
                        id = notification.SenderUserId;
                    // With no subscriber for the key the event is dropped, so typing states
                    // arriving while no chat is open are not kept.
                    if (!TypingEventSubscribers.ContainsKey(id)) break;
                    foreach (var subscriber in TypingEventSubscribers[id])
                    {
                        subscriber.Tell(new UpdateTypingMessage(notification.SenderUserId, notification.IsTyping,
                            notification.GroupId, notification.ReceiverDeviceId));
                    }
                    break;

                // Incoming call signal. It is rebuilt as a JingleMessage and passed to the VoIP
                // call manager.
                case nameof(JingleEventV1):
                    _log.Info("Incoming Jingle Received");
                    var voice1 = message as JingleEventV1;
                    if (voice1 != null)
                    {
                        // The receiver device list holds only this device's id. The current user
                        // id and a 0f value go in the last two arguments.
                        var jingle = new JingleMessage(voice1.SenderUserId, voice1.Initiator, voice1.RecipientId.ToList(), new List<string> { voice1.ReceiverDeviceId }, voice1.SenderDeviceId, voice1.ReceiverDeviceId, voice1.Action, voice1.CallType,
                            voice1.VoiceCallType, voice1.Displayname, voice1.VoiceCallSid, voice1.ConferenceRoomNo, voice1.ConferenceCallName, voice1.IsCallActive, voice1.IsGroupCall,
                            DateTimeExtensions.GetDateTimeOffset(voice1.CallCreatedTime), voice1.ReasonForCallDisconnection, voice1.ConferenceCallId, userID, 0f);
                        ActorSystemRefs.VoipCallManagerActor.Tell(jingle);                        
                    }
                    break;
                // Only file-track events are stored. Unknown or other track types are ignored.
                case nameof(MessageTrackEvent):
                    var trackEvent = message as MessageTrackEvent;
                    if (trackEvent != null)
                    {
                        switch (trackEvent.EventType)
                        {
                            case TrackEventType.Unknown:
                                break;
                            case TrackEventType.FileTrack:
                                // Data is a JSON FileTrackInfo. A null result after
                                // deserialization is skipped.
                                var fileTrackInfo = JsonConvert.DeserializeObject<FileTrackInfo>(trackEvent.Data);
                                if (fileTrackInfo != null)
                                {
                                    // The listed transaction types are saved with the event id and
                                    // server time. Types not listed are ignored, which drops them
                                    // without acknowledging them here.
                                    switch (fileTrackInfo.Type)
                                    {
                                        case TransactionType.Open:
                                        case TransactionType.Close:
                                        case TransactionType.FileDownloaded:
                                        case TransactionType.FileUploaded:
                                        case TransactionType.VoiceCallStarted:
                                        case TransactionType.AudioCallStarted:
                                        case TransactionType.VoiceCallEnded:
                                        case TransactionType.AudioCallEnded:
                                        case TransactionType.ConferenceCallJoined:
                                        case TransactionType.ConferenceCallLeaved:
                                            // The trailing true is passed for every event saved
                                            // from this push path and from the offline path below.
                                            Context.ActorSelection("../localstorage").Tell(new SaveTackingData(
                                                fileTrackInfo
                                                    .TrackId,
                                                fileTrackInfo
                                                    .SenderUserId,
                                                fileTrackInfo
                                                    .ReceiverUserId,
                                                fileTrackInfo.GroupId,
                                                fileTrackInfo
                                                    .Duration,
                                                fileTrackInfo
                                                    .Type,
                                                trackEvent
                                                    .EventId,
                                                DateTimeExtensions.GetDateTimeOffset(trackEvent.CreatedAt), true));
                                            break;
                                    }
                                }

                                break;
                        }
                    }
                    break;
                   
                // A page of contacts from the server. It is logged, written to the console, and
                // handed to local storage with a normal acknowledgement type.
                case nameof(IncomingFriendsPageV1):
                    var friendsV = message as IncomingFriendsPageV1;
                    if (friendsV == null) break;
                    _log.Info("Contacts Received Count:{0} DeviceId {1}", friendsV.Items.Length, deviceId);
                    foreach (var item in friendsV.Items)
                    {
                        Console.WriteLine(item.DisplayName);
                    }

                    // Items are copied into a list. Local storage receives the event id so that it
                    // can acknowledge the page once it is saved.
                    Context.ActorSelection("../localstorage")
                        .Tell(new ReceivedFriends(friendsV.EventId, friendsV.Items.ToList(), AckType.Normal));
                    break;
                // Friend info pages are not processed.
                case nameof(IncomingFriendsInfoPageV1):
                    break;
                // Server events are sent to the helpers by type. The offline ServerEvent batch
                // below uses the same table, so the two must be changed together.
                case nameof(IncomingServerEvent):
                    var serverEvent = message as IncomingServerEvent;
                    if (serverEvent == null) break;
                    switch (serverEvent.Type)
                    {
                        case ServerEventType.UserDeviceAdded:
                            HandleUserDeviceAdded(serverEvent);
                            break;
                        case ServerEventType.UserDeviceRemoved:
                            HandleUserDeviceRemoved(serverEvent);
                            break;
                        case ServerEventType.SaveAccountInformation:
                            HandleSaveUserAccountInfo(serverEvent);
                            break;
                        case ServerEventType.UserStatusMessage:
                            HandleSaveUserStatusMessage(serverEvent);
                            break;
                        case ServerEventType.UserLivePresence:
                            HandleUserLivePresenceEvent(serverEvent);
                            break;
                        case ServerEventType.DownloadProfile:
                            HandelDownloadProfile(serverEvent);
                            break;
                        case ServerEventType.DeleteProfile:
                            HandleRemoveAvatar(serverEvent);
                            break;
                        case ServerEventType.DeleteMessageForAll:
                            HandleDeleteMessageFromEveryOneEvent(serverEvent);
                            break;
                    }

                    break;
                // The recipient saw a message. This works like DeliveryNotification but records
                // Seen.
                case nameof(SeenNotification):
                    var seenEvent = message as SeenNotification;
                    if (seenEvent != null)
                    {
                        Context.ActorSelection("../localstorage").Tell(new SaveDeviceMessage(
                            seenEvent.SenderDeviceId, seenEvent.EventId, MessageStatus.Seen,
                            DateTimeExtensions.GetDateTimeOffset(seenEvent.CreatedAt).UtcDateTime));
                        Context.ActorSelection("../localstorage")
                            .Tell(new UpdateMessageStatus(seenEvent.EventId, MessageStatus.Seen,
                                DateTimeExtensions.GetDateTimeOffset(seenEvent.CreatedAt).UtcDateTime));
                    }
                    break;
                // Group membership or settings changed. The same mapping is repeated for offline
                // group events below.
                case nameof(GroupChangedNotificationV1):
                    var grpEvent = message as GroupChangedNotificationV1;
                    if (grpEvent != null)
                    {
                        switch (grpEvent.Type)
                        {
                            // A join stores the new participants. Exits, removals, admin changes
                            // and group removal all go through one response message.
                            case ChangesType.Joined:
                                Context.ActorSelection("../localstorage").Tell(new SaveGroupParticipants(grpEvent));
                                break;
                            case ChangesType.Exited:
                            case ChangesType.Removed:
                            case ChangesType.Make_As_Admin:
                            case ChangesType.New_Admin:
                            case ChangesType.GroupRemoved:
                                Context.ActorSelection("../localstorage").Tell(new GroupChangeNotificationsResponse(grpEvent));
                                break;
                            case ChangesType.NameUpdated:
                                // A rename pushed by the server carries its event id and author,
                                // unlike the reply-based rename, which has an empty event id.
                                Context.ActorSelection("../localstorage").Tell(new EditGroupName(grpEvent.GroupId, grpEvent.Name,grpEvent.ReceiverDeviceId,grpEvent.EventId,grpEvent.ChangesAuthorId));
                                break;
                            // Avatar changes to groups are not processed here.
                            case ChangesType.GroupAvatarUpdated:
                                break;
                            case ChangesType.GroupAvatarRemoved:
                                break;
                        }
                    }

                    break;
                // Events that piled up while the device was offline arrive as one batch with a
                // single Type. Each element is cast to the type that Type implies, and elements of
                // another type are skipped.
                case nameof(OfflineMissedEventV1):
                    var missedEvent = message as OfflineMissedEventV1;
                    if (missedEvent == null) break;
                    // The batch is copied to a list once and then iterated within the matching
                    // case.
                    var events = missedEvent.OfflineMissedMessages.ToList();
                    var eventType = missedEvent.Type;
                    switch (eventType)
                    {
                        // HandleIncomingMessage ignores a null, so elements that are not
                        // IncomingMessageV1 drop out there.
                        case MissedEventType.Message:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as IncomingMessageV1;
                                HandleIncomingMessage(evt1);
                            }

                            break;
                        // Handled exactly as a live DeliveryNotification, one element at a time.
                        case MissedEventType.DeliveryNotification:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as DeliveryNotification;
                                if (evt1 != null)
                                {
                                    Context.ActorSelection("../localstorage").Tell(new SaveDeviceMessage(
                                        evt1.SenderDeviceId, evt1.EventId, MessageStatus.Delivered,
                                        DateTimeExtensions.GetDateTimeOffset(evt1.CreatedAt).UtcDateTime));
                                    Context.ActorSelection("../localstorage").Tell(
                                        new UpdateMessageStatus(
                                            evt1.EventId, MessageStatus.Delivered, DateTimeExtensions.GetDateTimeOffset(evt1.CreatedAt).UtcDateTime));
                                }
                            }

                            break;
                        // Handled exactly as a live SeenNotification, one element at a time.
                        case MissedEventType.SeenNotification:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as SeenNotification;
                                if (evt1 != null)
                                {
                                    Context.ActorSelection("../localstorage").Tell(new SaveDeviceMessage(
                                        evt1.SenderDeviceId, evt1.EventId, MessageStatus.Seen,
                                        DateTimeExtensions.GetDateTimeOffset(evt1.CreatedAt).UtcDateTime));
                                    Context.ActorSelection("../localstorage")
                                        .Tell(new UpdateMessageStatus(evt1.EventId, MessageStatus.Seen,
                                            DateTimeExtensions.GetDateTimeOffset(evt1.CreatedAt).UtcDateTime));
                                }
                            }

                            break;
                        // Handled like a live contacts page, but without the logging and console
                        // output.
                        case MissedEventType.GetFriendsPage:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as IncomingFriendsPageV1;
                                if (evt1 != null)
                                {
                                    Context.ActorSelection("../localstorage")
                                        .Tell(new ReceivedFriends(evt1.EventId, evt1.Items.ToList(),
                                            AckType.Normal));
                                }
                            }

                            break;
                        // Offline friend info pages are not processed.
                        case MissedEventType.GetFriendInfoPage:
                            break;
                        // Mirrors the server event switch in the live branch above.
                        case MissedEventType.ServerEvent:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as IncomingServerEvent;
                                if (evt1 != null)
                                {
                                    switch (evt1.Type)
                                    {
                                        case ServerEventType.UserDeviceAdded:
                                            HandleUserDeviceAdded(evt1);
                                            break;
                                        case ServerEventType.UserDeviceRemoved:
                                            HandleUserDeviceRemoved(evt1);
                                            break;
                                        case ServerEventType.SaveAccountInformation:
                                            HandleSaveUserAccountInfo(evt1);
                                            break;
                                        case ServerEventType.UserStatusMessage:
                                            HandleSaveUserStatusMessage(evt1);
                                            break;
                                        case ServerEventType.UserLivePresence:
                                            HandleUserLivePresenceEvent(evt1);
                                            break;
                                        case ServerEventType.DownloadProfile:
                                            HandelDownloadProfile(evt1);
                                            break;
                                        case ServerEventType.DeleteProfile:
                                            HandleRemoveAvatar(evt1);
                                            break;
                                        case ServerEventType.DeleteMessageForAll:
                                            HandleDeleteMessageFromEveryOneEvent(evt1);
                                            break;
                                    }
                                }
                            }

                            break;
                        // Mirrors the group change switch in the live branch above.
                        case MissedEventType.GroupEvent:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as GroupChangedNotificationV1;
                                if (evt1 != null)
                                {
                                    switch (evt1.Type)
                                    {
                                        case ChangesType.Joined:
                                            Context.ActorSelection("../localstorage")
                                                .Tell(new SaveGroupParticipants(evt1));
                                            break;
                                        case ChangesType.Exited:
                                        case ChangesType.Removed:
                                        case ChangesType.Make_As_Admin:
                                        case ChangesType.New_Admin:
                                        case ChangesType.GroupRemoved:
                                            Context.ActorSelection("../localstorage")
                                                .Tell(new GroupChangeNotificationsResponse(evt1));
                                            break;
                                        case ChangesType.NameUpdated:
                                            Context.ActorSelection("../localstorage").Tell(new EditGroupName(evt1.GroupId, evt1.Name, evt1.ReceiverDeviceId, evt1.EventId, evt1.ChangesAuthorId));
                                            break;
                                        case ChangesType.GroupAvatarUpdated:
                                            break;
                                        case ChangesType.GroupAvatarRemoved:
                                            break;
                                    }
                                }
                            }

                            break;
                        // Mirrors the live admin event handling below, except that AcceptContact
                        // and RejectContactRequest have no case here and so are also ignored.
                        case MissedEventType.AdminEvent:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as IncomingAdminEvent;
                                if (evt1 != null)
                                {
                                    var adminEvent = evt1.Type;
                                    switch (adminEvent)
                                    {
                                        case AdminEventType.UpdateAccountInformation:
                                            // Account settings arrive as JSON and are saved
                                            // together with the event id, so that local storage
                                            // can acknowledge them.
                                            var accountInfo = JsonConvert.DeserializeObject<Landatro.CSuite.Core.Entities.AccountSettings>(evt1.Data);
                                            if (accountInfo != null)
                                            {
                                                Context.ActorSelection("../localstorage").Tell(new SaveAccountSettings(accountInfo,
                                                    evt1.EventId));
                                            }

                                            break;
                                        case AdminEventType.AddContact:
                                        case AdminEventType.UpdateContact:
                                            // A contact add or update that fails to deserialize is
                                            // swallowed, so the rest of the batch is still
                                            // handled.
                                            try
                                            {
                                                var friend = JsonConvert.DeserializeObject<FriendV1>(evt1.Data);
                                                if (friend != null)
                                                {
                                                    Context.ActorSelection("../localstorage").Tell(new ReceivedFriends(
                                                        evt1
                                                            .EventId,
                                                        new List<FriendV1>(new[]
                                                        {
                                                            friend
                                                        }), AckType.AdminEvent));
                                                }
                                            }
                                            catch (Exception ex)
                                            {

                                            }
                                            break;
                                        case AdminEventType.DeleteContact:
                                            // Unlike add and update, this deserialization is not
                                            // inside a try, so a malformed payload throws out of
                                            // the handler.
                                            var deleteFriend = JsonConvert.DeserializeObject<FriendV1>(evt1.Data);
                                            if (deleteFriend != null)
                                            {
                                                Context.ActorSelection("../localstorage").Tell(new UpdateFriend(FriendActionType.Delete,
                                                    deleteFriend, evt1
                                                        .EventId, AckType.AdminEvent));
                                            }

                                            break;
                                        // A wipe runs only when the event carries non-empty data.
                                        // The acknowledgement is sent first so that the server
                                        // gets it before the wipe tears the session down.
                                        case AdminEventType.Ensurewipe:
                                            if (!string.IsNullOrEmpty(evt1.Data))
                                            {
                                                HandleSendAdminEventAck(new SendAdminEventAck(new List<string> { evt1.EventId }));
                                                HandleRemoteWipe();
                                            }
                                            break;
                                    }
                                }
                            }

                            break;
                        // Mirrors the live MessageTrackEvent handling above, with the same list of
                        // stored transaction types.
                        case MissedEventType.MessageTrackEvent:
                            foreach (var evt in events)
                            {
                                var evt1 = evt as MessageTrackEvent;
                                if (evt1 != null)
                                {
                                    switch (evt1.EventType)
                                    {
                                        case TrackEventType.Unknown:
                                            break;
                                        case TrackEventType.FileTrack:
                                            var fileTrackInfo =
                                                JsonConvert.DeserializeObject<FileTrackInfo>(evt1.Data);
                                            if (fileTrackInfo != null)
                                            {
                                                switch (fileTrackInfo.Type)
                                                {
                                                    case TransactionType.Open:
                                                    case TransactionType.Close:
                                                    case TransactionType.FileDownloaded:
                                                    case TransactionType.FileUploaded:
                                                    case TransactionType.VoiceCallStarted:
                                                    case TransactionType.AudioCallStarted:
                                                    case TransactionType.VoiceCallEnded:
                                                    case TransactionType.AudioCallEnded:
                                                    case TransactionType.ConferenceCallJoined:
                                                    case TransactionType.ConferenceCallLeaved:
                                                        Context.ActorSelection("../localstorage").Tell(
                                                            new SaveTackingData(fileTrackInfo
                                                                .TrackId,
                                                                fileTrackInfo
                                                                    .SenderUserId,
                                                                fileTrackInfo
                                                                    .ReceiverUserId,
                                                                fileTrackInfo
                                                                    .GroupId,
                                                                fileTrackInfo
                                                                    .Duration,
                                                                fileTrackInfo
                                                                    .Type,
                                                                evt1
                                                                    .EventId,
                                                                DateTimeExtensions
                                                                    .GetDateTimeOffset(evt1.CreatedAt), true));
                                                        break;
                                                }
                                            }

                                            break;
                                    }
                                }
                            }

                            break;
                    }

                    break;
                // Administrative events pushed while online.
                case nameof(IncomingAdminEvent):
                    var adminMsgEvt = message as IncomingAdminEvent;
                    if (adminMsgEvt != null)
                    {
                        var adminEvent = adminMsgEvt.Type;
                        switch (adminEvent)
                        {
                            // Contact request acceptances and rejections need no local action.
                            case AdminEventType.AcceptContact:
                            case AdminEventType.RejectContactRequest:
                                break;
                            case AdminEventType.UpdateAccountInformation:
                                var accountInfo = JsonConvert.DeserializeObject<Landatro.CSuite.Core.Entities.AccountSettings>(adminMsgEvt.Data);
                                if (accountInfo != null)
                                {
                                    Context.ActorSelection("../localstorage").Tell(new SaveAccountSettings(accountInfo,
                                        adminMsgEvt.EventId));
                                }

                                break;
                            case AdminEventType.AddContact:
                            case AdminEventType.UpdateContact:
                                // As in the offline branch, a malformed contact payload is
                                // swallowed.
                                try
                                {
                                    var friend = JsonConvert.DeserializeObject<FriendV1>(adminMsgEvt.Data);
                                    if (friend != null)
                                    {
                                        Context.ActorSelection("../localstorage").Tell(new ReceivedFriends(
                                            adminMsgEvt
                                                .EventId,
                                            new List<FriendV1>(new[]
                                            {
                                            friend
                                            }), AckType.AdminEvent));
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                                break;
                            case AdminEventType.DeleteContact:
                                var deleteFriend = JsonConvert.DeserializeObject<FriendV1>(adminMsgEvt.Data);
                                if (deleteFriend != null)
                                {
                                    Context.ActorSelection("../localstorage").Tell(new UpdateFriend(FriendActionType.Delete,
                                        deleteFriend, adminMsgEvt
                                            .EventId, AckType.AdminEvent));
                                }

                                break;
                            // Same rule as the offline branch: non-empty data, acknowledgement
                            // first, then the wipe.
                            case AdminEventType.Ensurewipe:
                                if (!string.IsNullOrEmpty(adminMsgEvt.Data))
                                {
                                    HandleSendAdminEventAck(new SendAdminEventAck(new List<string> { adminMsgEvt.EventId }));
                                    HandleRemoteWipe();
                                }
                                break;
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Delivers a new chat message to the messaging actor, or, if its event id is already
        /// stored locally, only acknowledges it again as Received. A redelivered event therefore
        /// never creates a second local message.
        /// </summary>
        private void HandleIncomingMessage(IncomingMessageV1 msg)
        {
            if (msg != null)
            {
                var message = RealmDatabase.GetMessage(userID, msg.EventId);
                if (message == null)
                {
                    // Caps the message time at now. A message stamped 5 seconds in the future by
                    // the server is stored with the current time instead, so it cannot sort after
                    // later messages.
                    var eventCreationTime = DateTimeExtensions.GetDateTimeOffset(msg.CreatedAt).UtcDateTime >
                                            DateTimeOffset.UtcNow
                        ? DateTimeOffset.UtcNow
                        : DateTimeExtensions.GetDateTimeOffset(msg.CreatedAt).UtcDateTime;
                    // Text is decrypted through the shared encryption service, except for the
                    // fixed support user id, whose messages arrive in plain text.
                    Context.ActorSelection("../messaging").Tell(new IncomingMessage(
                        msg.EventId, msg.FromUserId,
                        msg.ToUserId, msg.FromDeviceId, msg.ReceiverDeviceId, msg.FromUserId != "landatrosupport" ? ActorSystemRefs.EncryptionService.Decrypt_text(msg.Text) : msg.Text,
                        msg.MessageType, msg.GroupId, msg.EvaporateTime, eventCreationTime, msg.TrackId, msg.IsReplyMsg,msg.ReplyMessageToken));
                }
                else
                {
                    // Goes through this actor's own mailbox. The acknowledgement is sent after the
                    // current message finishes, with this device's id and the current time.
                    Self.Tell(new SendMessageAcknowledgement(deviceId, new List<string> { msg.EventId },
                        MessageStatus.Received, DateTimeOffset.UtcNow));
                }
            }            
        }

        /// <summary>
        /// A new device was added to the account. Its info is saved with the event id so that local
        /// storage can acknowledge it.
        /// </summary>
        private void HandleUserDeviceAdded(IncomingServerEvent msg)
        {
            var deviceinfo = JsonConvert.DeserializeObject<DeviceInfo>(msg.Data);
            if (deviceinfo != null)
            {
                var device = deviceinfo;
                _log.Info("New Device Added Event Received: DeviceId {0},EventId:{1}", device.DeviceId, msg.EventId);
                Context.ActorSelection("../localstorage").Tell(new SaveUserDevice(device, msg.EventId));
            }
        }

        /// <summary>
        /// A device was removed from the account. Local storage is asked to delete it with an OK
        /// code, for the user named in the payload.
        /// </summary>
        private void HandleUserDeviceRemoved(IncomingServerEvent msg)
        {
            var deviceinfo = JsonConvert.DeserializeObject<DeviceInfo>(msg.Data);
            if (deviceinfo != null)
            {
                _log.Info("Device Removed Event Received:  DeviceId {0},EventId:{1}", deviceinfo.DeviceId, msg.EventId);
                Context.ActorSelection("../localstorage")
                    .Tell(new DeleteUserDevice(deviceinfo.DeviceId, deviceinfo.UserId, msg.EventId, Errors.OK));
            }
        }

        /// <summary>
        /// Saves account details pushed by the server: dialing number, voice credentials, storage
        /// token and the device list.
        /// </summary>
        private void HandleSaveUserAccountInfo(IncomingServerEvent msg)
        {
            var accinfo = JsonConvert.DeserializeObject<MyAccountInfoV1>(msg.Data);
            if (accinfo != null)
            {
                _log.Info("Save Account Info Event Received DeviceId {0},EventId:{1}", deviceId, msg.EventId);
                Context.ActorSelection("../localstorage").Tell(
                    new SaveAccountInformation(accinfo.DialingNumber, accinfo.VoicePassword, accinfo.VoiceServerIP,
                        accinfo.AzureStorageSASToken, accinfo.DeviceInfo.ToList(), msg.EventId));
            }
        }

        /// <summary>
        /// Saves another user's status message with its server time turned into UTC.
        /// </summary>
        private void HandleSaveUserStatusMessage(IncomingServerEvent msg)
        {
            var userstatus = JsonConvert.DeserializeObject<UserStatusMessage>(msg.Data);
            if (userstatus != null)
            {
                _log.Info("Save UserStatus Message Event Received UserId:{0}, EventId {1}", userstatus.UserId, msg.EventId);
                Context.ActorSelection("../localstorage").Tell(
                    new OpponentUserStatus(msg.EventId,
                        userstatus.StatusMessage, DateTimeExtensions.GetDateTimeOffset(userstatus.CreatedTime).UtcDateTime, userstatus.UserId));
            }
        }
        /// <summary>
        /// An avatar was removed on the server. The local picture files are deleted and the event
        /// is acknowledged here, since nothing further needs local storage.
        /// </summary>
        private void HandleRemoveAvatar(IncomingServerEvent msg)
        {
            var removeAvatar = JsonConvert.DeserializeObject<ProfilePicInfo>(msg.Data);
            if (removeAvatar != null)
            {
                // A group picture id takes priority; without one the user picture id is used.
                if (string.IsNullOrEmpty(removeAvatar.GroupIdProilePictureId))
                    HandleProfileDelete(removeAvatar.UserProilePictureId);
                else
                    HandleProfileDelete(removeAvatar.GroupIdProilePictureId);
                HandleSendServerEventAck(new SendServerEventAck(new List<string> { msg.EventId }));
            }
        }
        /// <summary>
        /// The payload is nested: the outer event Data is a DeleteMessageForEveryOne object, and
        /// its own Data is a JSON list of MessageTrackInfo.
        /// </summary>
        private void HandleDeleteMessageFromEveryOneEvent(IncomingServerEvent incomingServerEvent)
        {
            var deleteMessageForEveryOne =
                JsonConvert.DeserializeObject<DeleteMessageForEveryOne>(incomingServerEvent.Data);
            if (deleteMessageForEveryOne != null)
            {
                var messageStatuses =
                    JsonConvert.DeserializeObject<List<MessageTrackInfo>>(deleteMessageForEveryOne.Data);
                var trackInfoResult = new List<MessageTrackInfo>();
                // Keeps only entries that have both a track id and a token, copying just those two
                // fields. Of three entries where one lacks a TrackId, two are forwarded.
                foreach (var t in messageStatuses)
                {
                    if (!string.IsNullOrEmpty(t.TrackId) && !string.IsNullOrEmpty(t.MessageToken))
                    {
                        trackInfoResult.Add(new MessageTrackInfo
                        {
                            MessageToken = t.MessageToken,
                            TrackId = t.TrackId
                        });
                    }
                }

                // When no entry qualifies, nothing is forwarded and the event is not acknowledged
                // here.
                if (trackInfoResult?.Count > 0)
                {
                    Context.ActorSelection("../localstorage")
                        .Tell(new DeleteMessageForAll(trackInfoResult,
                            deleteMessageForEveryOne.ConverSationFriendId, incomingServerEvent.EventId));
                }
            }
        }
        /// <summary>
        /// Relays a user's presence change to every actor watching that user, with the last-seen
        /// time converted from server ticks.
        /// </summary>
        private void HandleUserLivePresenceEvent(IncomingServerEvent message)
        {
            var userstatus = JsonConvert.DeserializeObject<UserPresenceMessage>(message.Data);
            if (userstatus != null)
            {
                // Users nobody watches are skipped.
                if (LiveEventSubscribers.ContainsKey(userstatus.UserId))
                {
                    foreach (var subscriber in LiveEventSubscribers[userstatus.UserId])
                    {
                        // Each known presence value is passed on as itself. A value outside these
                        // four sends nothing.
                        switch (userstatus.Status)
                        {
                            case Presence.Offline:
                                subscriber.Tell(new LiveEventMessage(Presence.Offline,
                                    DateTimeExtensions.GetDateTimeOffset(userstatus.LastSeenTime)));
                                break;
                            case Presence.Online:
                                subscriber.Tell(new LiveEventMessage(Presence.Online,
                                    DateTimeExtensions.GetDateTimeOffset(userstatus.LastSeenTime)));
                                break;
                            case Presence.LastActiveTime:
                                subscriber.Tell(new LiveEventMessage(Presence.LastActiveTime,
                                    DateTimeExtensions.GetDateTimeOffset(userstatus.LastSeenTime)));
                                break;
                            case Presence.Typing:
                                subscriber.Tell(new LiveEventMessage(Presence.Typing,
                                    DateTimeExtensions.GetDateTimeOffset(userstatus.LastSeenTime)));
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes this account's local data and shuts down the actor system, then opens the
        /// welcome page. Callers do not await it, so the calling handler returns at the first await
        /// below.
        /// </summary>
        private async Task HandleRemoteWipe()
        {
            try
            {
                // Tell only queues the message. The disconnect is handled after the current
                // message, if the actor is still running by then.
                Self.Tell(NetworkDisconnected.Instance);
                // Files are deleted before the tables, then the VoIP manager is told to clear its
                // instance.
                RealmDatabase.DeleteAllUserFiles(userID);
                RealmDatabase.DeleteAllTablesData(userID);
                ActorSystemRefs.VoipCallManagerActor.Tell(ClearIAXInstance.Instance);
                // Code after this await runs outside the actor's message processing, so it uses
                // only the static ActorSystemRefs and no actor state or Context.
                await ActorSystemRefs.System.Terminate();
                // Nulls the shared system reference, so later users of ActorSystemRefs.System see
                // that it is gone.
                ActorSystemRefs.System = null;
                ActorSystemRefs.Navigation.NavigateTo("WelcomePage", new[] { "WipeAction" }, NavigationType.ClearStack);
            }
            catch (Exception ex)
            {
                // Any failure during the wipe is only logged, and the remaining steps after the
                // failing one do not run.
                Log.Error("Exception at Remote Wipe:{0}", ex.Message);
            }

        }

        /// <summary>
        /// The network came back. Whichever transport exists is told to connect; neither call is
        /// awaited.
        /// </summary>
        private void HandleNetworkConnected(NetworkConnected message)
        {
            
            if (client != null)
            {
                client.ConnectAsync();
            }
            if (signalRClient != null)
            {
                signalRClient.Start();
            }
        }

        /// <summary>
        /// The network dropped. The transport is closed but not disposed, so HandleNetworkConnected
        /// can reuse it.
        /// </summary>
        private void HandleNetworkDisconnected(NetworkDisconnected message)
        {
            if (client != null)
            {
                client.CloseAsync();
            }
            if (signalRClient != null)
            {
                signalRClient.Stop();
            }          
        }

        /// <summary>
        /// Asks the server for account info. The reply, GetMyAccountInfoResponse, is ignored by
        /// HandleBaseResponse, while account details arrive as a SaveAccountInformation server
        /// event.
        /// </summary>
        private void HandleFetchAccountInfo(FetchAccountInfo message)
        {
            if (client != null)
            {
                client.SendRequest(new GetMyAccountInfoRequest()
                {
                    SenderUserId = message.SenderUserId,
                    SenderDeviceId = deviceId
                });
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(new GetMyAccountInfoRequest()
                {
                    SenderUserId = message.SenderUserId,
                    SenderDeviceId = deviceId
                });
            }
        }       

        /// <summary>
        /// Sends one message to one receiving device. Image messages are rebuilt first, then the
        /// text is encrypted unless the receiver is the fixed support user id.
        /// </summary>
        private void HandleSendDeviceMessage(SendDeviceMessage message)
        {
            var msg = message.Message.Text;
            // Image message text is JSON. Only the listed fields are copied, and a thumbnail of
            // 8000 characters or more is dropped. A 9000-character thumbnail is sent as null,
            // while a 7999-character one is kept.
            if (message.Message.Type.HasFlag(MessageType.Image))
            {
                var imageItem = JsonConvert.DeserializeObject<ImageMessageInfo>(message.Message.Text);
                // Text that does not deserialize to an image info object is sent as it is.
                if (imageItem != null)
                {
                    var data = imageItem.Thumbnail != null && imageItem.Thumbnail.Length < 8000
                        ? JsonConvert.SerializeObject(new ImageMessageInfo
                        {
                            CloudName = imageItem.CloudName,
                            Resolution = imageItem.Resolution,
                            Thumbnail = imageItem.Thumbnail,
                            FileName = imageItem.FileName,
                            Size = imageItem.Size,
                            Extension = imageItem.Extension
                        })
                        : JsonConvert.SerializeObject(new ImageMessageInfo
                        {
                            CloudName = imageItem.CloudName,
                            Resolution = imageItem.Resolution,
                            Thumbnail = null,
                            FileName = imageItem.FileName,
                            Size = imageItem.Size,
                            Extension = imageItem.Extension
                        });
                    msg = data;
                }
            }
            if (client != null)
            {
                // Logs the DotNetty client state. SignalR sends are not logged here.
                Log.Information("Sending Device Message " + client.State);
            }
           
            // CreatedAt keeps the message's original time, whereas the replay in HandleSendMessage
            // stamps the time of resending.
            var request = new SendMessageRequestV2
            {
                SenderUserId = message.Message.SenderId,
                ReceiverUserId = message.Message.ReceiverId,
                Message = message.Message.ReceiverId != "landatrosupport" ? ActorSystemRefs.EncryptionService.Encrypt_text(msg) : msg,
                MessageType = message.Message.Type,
                SenderDeviceId = deviceId,
                ReceiverDeviceId = message.ReceiverDeviceId,
                EvaporateTime = (int)message.Message.EvaporateTime,
                MessageToken = message.Message.MessageToken,
                CreatedAt = message.Message.CreatedAt.UtcTicks,
                GroupId = message.Message.GroupId,
                TrackId = message.Message.TrackId,
                IsReplyMsg = message.Message.IsReplyMsg,
                ReplyMessageToken= message.Message.ReplyMessageToken,
            };
            if (client != null)
            {
                client.SendRequest(request);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(request);
            }
        }
        /// <summary>
        /// Confirms a sync of the user's own messages. The device id comes from the message, not
        /// from this actor.
        /// </summary>
        private void HandleMyMessageSyncAck(MyMessageSyncAck message)
        {
            var req = new MyMessageSyncAcknowledgementV1
            {
                SenderDeviceId = message.SenderDeviceId,
                MessageTokens = message.MessageTokens.ToArray()
            };
            if (client != null)
            {
                client.SendRequest(req);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(req);
            }
           
        }

        /// <summary>
        /// Resends one stored message during the replay after authentication. The receiving device
        /// and token come from the device message record, and the text from the stored message.
        /// </summary>
        private void HandleSendMessage(Message dbmessage, DeviceMessage devicemsg)
        {
            try
            {
                var msg = dbmessage.Text;
                if (dbmessage.Type.HasFlag(MessageType.Image))
                {
                    var imageItem = JsonConvert.DeserializeObject<ImageMessageInfo>(dbmessage.Text);
                    if (imageItem != null)
                    {
                        // Same image rebuild as in HandleSendDeviceMessage: thumbnails of 8000
                        // characters or more are dropped.
                        var data = imageItem.Thumbnail != null && imageItem.Thumbnail.Length < 8000
                            ? JsonConvert.SerializeObject(new ImageMessageInfo
                            {
                                CloudName = imageItem.CloudName,
                                Resolution = imageItem.Resolution,
                                Thumbnail = imageItem.Thumbnail,
                                FileName = imageItem.FileName,
                                Size = imageItem.Size,
                                Extension = imageItem.Extension
                            })
                            : JsonConvert.SerializeObject(new ImageMessageInfo
                            {
                                CloudName = imageItem.CloudName,
                                Resolution = imageItem.Resolution,
                                Thumbnail = null,
                                FileName = imageItem.FileName,
                                Size = imageItem.Size,
                                Extension = imageItem.Extension
                            });
                        msg = data;
                    }
                }

                var request = new SendMessageRequestV2
                {
                    SenderUserId = dbmessage.Sender,
                    ReceiverUserId = dbmessage.Recipient,
                    Message = dbmessage.Recipient != "landatrosupport" ? ActorSystemRefs.EncryptionService.Encrypt_text(msg) : msg,
                    MessageType = dbmessage.Type,
                    SenderDeviceId = deviceId,
                    EvaporateTime = (int)dbmessage.EvaporateTime,
                    ReceiverDeviceId = devicemsg.DeviceId,
                    MessageToken = devicemsg.MessageToken,
                    CreatedAt = DateTimeOffset.UtcNow.UtcDateTime.Ticks,
                    GroupId = dbmessage.GroupId,
                    TrackId = dbmessage.TrackId,
                    IsReplyMsg = dbmessage.IsReplyMsg,
                    ReplyMessageToken = dbmessage.ReplyMessageToken,
                };
                if (client != null)
                {
                    client.SendRequest(request);
                }
                if (signalRClient != null)
                {
                    signalRClient.SendRequest(request);
                }
            }
            catch (Exception ex)
            {

            }
          
        }

        /// <summary>
        /// Asks the server for the contact list. Pages come back as IncomingFriendsPageV1 pushes.
        /// </summary>
        private void HandleFetchFriends(Landatro.CSuite.Core.Messages.FetchFriends message)
        {
            if (client != null)
            {
                client.SendRequest(new FetchFriendsRequest(userID, deviceId));
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(new FetchFriendsRequest(userID, deviceId));
            }
        }

        /// <summary>
        /// Reports Received, Delivered or Seen for a set of tokens. Any other status sends nothing.
        /// </summary>
        private void HandleSendMessageAcknowledgement(SendMessageAcknowledgement message)
        {
            switch (message.Status)
            {
                case MessageStatus.Received:
                    // Only the Received acknowledgement carries a time, taken from the message as
                    // UTC ticks.
                    var rcvdAckMsg = new MessageReceivedStatusAcknowledgeRequestV1
                    {
                        SenderDeviceId = message.DeviceId,
                        MessagesTokens = message.MessageTokens.ToArray(),
                        ReceivedAt = message.AckReceivedTime.UtcTicks
                    };
                    if (client != null)
                    {
                        client.SendRequest(rcvdAckMsg);
                    }
                    if (signalRClient != null)
                    {
                        signalRClient.SendRequest(rcvdAckMsg);
                    }
                    break;
                case MessageStatus.Delivered:
                    var dlvrdAckMsg = new MessageDeliveredStatusAcknowledgeRequestV1
                    {
                        SenderDeviceId = message.DeviceId,
                        MessageTokens = message.MessageTokens.ToArray()
                    };
                    if (client != null)
                    {
                        client.SendRequest(dlvrdAckMsg);
                    }
                    if (signalRClient != null)
                    {
                        signalRClient.SendRequest(dlvrdAckMsg);
                    }
                    break;
                case MessageStatus.Seen:
                    var seenAckMsg = new MessageSeenStatusAcknowledgeRequestV1
                    {
                        SenderDeviceId = message.DeviceId,
                        MessageTokens = message.MessageTokens.ToArray()
                    };
                    if (client != null)
                    {
                        client.SendRequest(seenAckMsg);
                    }
                    if (signalRClient != null)
                    {
                        signalRClient.SendRequest(seenAckMsg);
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends a seen receipt for the given tokens. The server's MarkMessageAsSeenResponseV1 then
        /// marks them Seen or SeenAckFail locally.
        /// </summary>
        private void HandleMarkMessageAsSeen(MarkMessageAsSeen message)
        {
            try
            {                   
                var msg = new MarkMessageAsSeenRequestV1
                {
                    MessageAsSeenTokens = message.MessageTokens.ToArray(),
                    SenderDeviceId = deviceId,
                    SenderUserId = userID,
                    SeenAt = message.SeenAt.UtcTicks,
                    ReceiverUserId = message.ReceiverUserId
                };
                if (client != null)
                {
                    client.SendRequest(msg);
                }
                if (signalRClient != null)
                {
                    signalRClient.SendRequest(msg);
                }
            }
            catch (Exception e)
            {
                // A failure while building or sending is logged and swallowed. The format string
                // has no placeholder for the exception text passed after it.
                _log.Error("Exception at Mark message as seen", e.Message);
            }
        }
        /// <summary>
        /// Acknowledges contact pages by event id once local storage has handled them.
        /// </summary>
        private void HandleSendFriendsReceivedPageAck(SendFriendsReceivedPageAck message)
        {
            if (client != null)
            {
                client.SendRequest(new IncomingFriendsPageReceivedAcknowledgeRequestV1(
                    deviceId, message.EventIds.ToArray()));
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(new IncomingFriendsPageReceivedAcknowledgeRequestV1(
                    deviceId, message.EventIds.ToArray()));
            }
        }
        /// <summary>
        /// Acknowledges admin events. The Ensurewipe path calls this directly before wiping.
        /// </summary>
        private void HandleSendAdminEventAck(SendAdminEventAck message)
        {
            if (client != null)
            {
                client.SendRequest(new AdminEventReceivedStatusAcknowledgeRequestV1(userID, deviceId,
                    message.EventIds.ToArray()));
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(new AdminEventReceivedStatusAcknowledgeRequestV1(userID, deviceId,
                    message.EventIds.ToArray()));
            }
        }
        /// <summary>
        /// Acknowledges server events. Avatar removal and profile download call this directly.
        /// </summary>
        private void HandleSendServerEventAck(SendServerEventAck message)
        {
            if (client != null)
            {
                client.SendRequest(new ServerEventReceivedStatusAcknowledgeRequestV1(
                    deviceId, message.EventIds.ToArray()));
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(new ServerEventReceivedStatusAcknowledgeRequestV1(
                    deviceId, message.EventIds.ToArray()));
            }
        }

        /// <summary>
        /// Asks the server to remove one of this user's devices. A client event naming the target
        /// device is wrapped inside a RemoveUserDeviceRequest.
        /// </summary>
        private void HandleSendDeviceDeleteRequest(SendDeviceDeleteRequest message)
        {
            var reqst = new RemoveUserDeviceRequest();

            var cltReqst = new ClientEvent
            {
                SenderUserId = userID,
                SenderDeviceId = deviceId,
                ReceiverDeviceId = message.SelectedDeviceId,
                Type = message.Type
            };
            reqst.ClientEventRequest = cltReqst;
            if (client != null)
            {
                client.SendRequest(reqst);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(reqst);
            }
        }
        /// <summary>
        /// Sends a call signal. Each field of the JingleMessage is mapped to the request, and the
        /// call start time is sent as UTC ticks.
        /// </summary>
        private void HandleJingleMessage(JingleMessage message)
        {
            var request = new SendJingleEventRequestV1
            {
                SenderUserId = message.SenderId,
                Initiator = message.Initiator,
                RecipientIds = message.RecipientIds.ToArray(),
                SenderDeviceId = message.SenderDeviceId,
                ReceiverDeviceId = message.ReceiverDeviceId,
                CallType = message.CallType,
                Displayname = message.DisplayName,
                Action = message.CallActionType,
                VoiceCallSid = message.Sid,
                VoiceCallType = message.VoiceCallType,
                ConferenceRoomNo = message.ConferenceRoomNumber,
                ConferenceCallName = message.ConferenceCallName,
                IsCallActive = message.IsCallActive,
                IsGroupCall = message.IsGroupCall,
                ReasonForCallDisconnection = message.ReasonForCallDisconnection,
                CallCreatedTime = message.CallCreatedTime.UtcTicks,
                ConferenceCallId = message.ConferenceCallId
            };
            if (client != null)
            {
                client.SendRequest(request);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(request);
            }
        }

        /// <summary>
        /// Builds and sends the authentication request. The server's answer arrives as
        /// AuthenticationResponseV1 and drives the branches in HandleBaseResponse.
        /// </summary>
        private void HandleSendAuthenticationRequestMessage(SendAuthenticationRequestMessage message)
        {
            
            var req = new AuthenticationRequestV1
            {
                UserId = userID,
                DeviceId = deviceId,
                Password = GetHashValue(accessToken),
                TenantId = Convert.ToInt32(TenantId)
            };

            // Header values are read on every authentication, so changes in
            // ActorSystemRefs.ConnectionHeaders are picked up on the next attempt. TryGetValue
            // writes null into a field when its header is missing.
            ActorSystemRefs.ConnectionHeaders.TryGetValue("messagetoken", out messageToken);
            ActorSystemRefs.ConnectionHeaders.TryGetValue("voicetoken", out voiceToken);
            ActorSystemRefs.ConnectionHeaders.TryGetValue("platform", out platform);
            ActorSystemRefs.ConnectionHeaders.TryGetValue("version", out version);
            ActorSystemRefs.ConnectionHeaders.TryGetValue("devicename", out deviceName);
            ActorSystemRefs.ConnectionHeaders.TryGetValue("Libversion", out libVersion);
            req.DeviceMessageToken = messageToken;
            req.DeviceVoiceToken = voiceToken;
            req.DeviceName = deviceName;
            // Parsed without regard to case. A missing platform header gives a null string, and
            // Enum.Parse then throws ArgumentNullException, so no request is sent.
            req.PlatformType = (Core.Enums.Platform)Enum.Parse(typeof(Core.Enums.Platform), platform, true);
            req.Version = version;
            req.LibVersion = libVersion;
            var accounSettings = new AccountSettings(userID);
            var protocolName = accounSettings.SelectedProtocolMode;
            // The protocol mode goes to the server as the text of its number, for example "2" for
            // SignalR.
            req.ProtocolMode = protocolName.ToString();
            Log.Information("Authentication Request : {0}, Device ID {1} , Device Name {2} ", userID, deviceId, deviceName);
            if (client != null)
            {
                client.SendRequest(req);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(req);
            }
        }

        /// <summary>
        /// Creates a group owned by the current user and device, stamped with the current UTC ticks
        /// and marked as not remote.
        /// </summary>
        private void HandleCreateGroupRequestMessage(CreateGroupRequest request)
        {
            var request1 = new CreateGroupChatRequestV1
            {
                OwnerId = userID,
                OwnerDeviceId = deviceId,
                Participants = request.Participants.ToArray(),
                CreatedTime = DateTimeOffset.UtcNow.UtcTicks,
                Description = request.Description,
                GroupName = request.GroupName,
                IsRemoteGroup = false
            };
            if (client != null)
            {
                client.SendRequest(request1);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(request1);
            }
        }

        /// <summary>
        /// Adds participants to a group. Who added them, and from which device, comes from the
        /// message.
        /// </summary>
        private void HandleAddParticipantRequest(AddParticipant request)
        {
            var participant = new AddParticipantsRequestV1
            {
                GroupId = request.GroupId,
                AddedByUserId = request.AddedByUserId,
                ParticipantIds = request.ParticipantIds.ToArray(),
                RequestType = RequestType.Group,
                AddedByUserDeviceId = request.AddedByUserDeviceId
            };
            if (client != null)
            {
                client.SendRequest(participant);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(participant);
            }
        }

        /// <summary>
        /// Removes participants from a group. The server's reply lists the removed ones and is
        /// forwarded in HandleBaseResponse.
        /// </summary>
        private void HandleKickParticipantsRequest(KickParticipants request)
        {
            var removeParticipant = new KickParticipantsRequestV1
            {
                GroupId = request.GroupId,
                RemovedByDeviceId = request.RemovedByDeviceId,
                RemovedByUserId = request.RemovedByUserId,
                ParticipantIds = request.ParticipantIds.ToArray(),
                RequestType = RequestType.Group
            };
            if (client != null)
            {
                client.SendRequest(removeParticipant);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(removeParticipant);
            }
        }

        /// <summary>
        /// Makes a participant a group admin or removes that role. The participant value decides
        /// which, and the reply carries it back.
        /// </summary>
        private void HandleMakeOrRemoveAsGroupAdminRequest(MakeOrRemoveAsGroupAdminMessage request)
        {
            var makeAsGroupAdmin = new MakeAsAdminRequest
            {
                GroupId = request.GroupId,
                AddedByUserId = request.AddedByUserId,
                AddedByDeviceId = request.AddedByDeviceId,
                Participant = request.Participant,
                RequestType = RequestType.Group,
            };
            if (client != null)
            {
                client.SendRequest(makeAsGroupAdmin);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(makeAsGroupAdmin);
            }
        }

        /// <summary>
        /// Leaves a group on behalf of the given user and device.
        /// </summary>
        private void HandleLeaveGroupRequest(LeaveGroup leavegrprequest)
        {
            var leaveGrpReq = new LeaveGroupRequest();
            leaveGrpReq.GroupId = leavegrprequest.GroupId;
            leaveGrpReq.LeftByUserId = leavegrprequest.LeftByUserId;
            leaveGrpReq.LeftByDeviceId = leavegrprequest.LeftByDeviceId;
            if (client != null)
            {
                client.SendRequest(leaveGrpReq);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(leaveGrpReq);
            }
        }

        /// <summary>
        /// Deletes a group at the request of the given user and device.
        /// </summary>
        private void HandleRemoveGroupRequest(RemoveGroup request)
        {
            var rmvReq = new RemoveGroupRequest
            {
                GroupId = request.GroupId,
                RequestedUserId = request.RequestedUserId,
                RequestUserDeviceId = request.RequestUserDeviceId
            };
            if (client != null)
            {
                client.SendRequest(rmvReq);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(rmvReq);
            }
        }
        /// <summary>
        /// Reports a file or call track event. The current user is the receiver and the item's
        /// sender the sender, with the data sent as JSON FileTrackInfo.
        /// </summary>
        private void HandleFileTrackRequest(SendFileTrack sendTrackItem)
        {
            var trackReq = new SendMessageTrackEventRequest
            {
                SenderUserId = userID,
                SenderDeviceId = deviceId,
                EventType = TrackEventType.FileTrack,
                Data = JsonConvert.SerializeObject(new FileTrackInfo
                {
                    TrackId = sendTrackItem.FileTrackId,
                    SenderUserId = sendTrackItem.SenderId,
                    ReceiverUserId = userID,
                    Duration = TimeSpan.TryParse(sendTrackItem.Duration, out var duration) ? duration.TotalSeconds : 0,
                    Type = sendTrackItem.Type
                })
            };
            if (client != null)
            {
                client.SendRequest(trackReq);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(trackReq);
            }
        }

        /// <summary>
        /// Logs the cause of a restart, for example the exception raised by SwitchProtocolMode.
        /// </summary>
        protected override void PostRestart(Exception reason)
        {
            Log.Error(reason, "Connection Actor post Restart");
            base.PostRestart(reason);
        }

        /// <summary>
        /// Logs before restart. The base call also runs PostStop on the old instance.
        /// </summary>
        protected override void PreRestart(Exception reason, object message)
        {
            Log.Error(reason, "Conenction Actor PreRestart");
            base.PreRestart(reason, message);
        }

        /// <summary>
        /// Releases this instance's session. The shared authentication flag is cleared before
        /// userID is blanked, because it is keyed by userID.
        /// </summary>
        protected override void PostStop()
        {
            base.PostStop();

            Log.Information("Conenction Actor PostStop");

            // Other parts of the app reading SharedUtils.DicAuthStatus then see this user as not
            // authenticated.
            SharedUtils.DicAuthStatus[userID] = false;
            userID = string.Empty;
            deviceId = string.Empty;
            accessToken = string.Empty;
            messageToken = string.Empty;
            platform = string.Empty;
            version = string.Empty;
            voiceToken = string.Empty;
            deviceName = string.Empty;
            TenantId = string.Empty;
            IsConnected = false;
            // The DotNetty client is disposed and its reference cleared.
            if (client != null)
            {
                client.Dispose();
                client = null;
            }

            // The SignalR client is disposed.
            if (signalRClient != null)
            {
                signalRClient.Dispose();
            }
        }

        /// <summary>
        /// Downloads a new profile picture for a user or group to the profile folder as
        /// &lt;id&gt;.jpg, then acknowledges the server event. A null payload is neither downloaded
        /// nor acknowledged.
        /// </summary>
        private void HandelDownloadProfile(IncomingServerEvent msg)
        {
            var downloadProfile = JsonConvert.DeserializeObject<ProfilePicInfo>(msg.Data);
            string userId = string.Empty;
            if (downloadProfile != null)
            {
                var userSettings = new AccountSettings(userID);
                if (string.IsNullOrEmpty(downloadProfile.GroupIdProilePictureId))
                    userId = downloadProfile.UserProilePictureId;
                else
                    userId = downloadProfile.GroupIdProilePictureId;
                // For an id of u42 the target is u42.jpg under ProfileBasePath.
                var locaFile = Path.Combine(userSettings.ProfileBasePath, userId + ".jpg");
                // An id that resolves outside the profile folder, for example one containing ".."
                // segments, is acknowledged and skipped without downloading.
                if (!IsWithinFolder(userSettings.ProfileBasePath, locaFile))
                {
                    HandleSendServerEventAck(new SendServerEventAck(new List<string> { msg.EventId }));
                    return;
                }
                // Whether a profile file item already exists is looked up under the active
                // account, not this actor's userID.
                var existingFile = RealmDatabase.CheckIfProfileItemExist(ActorSystemRefs.ActiveAccount,userId);
                if (existingFile == null)
                {
                    // A new item is recorded with the Uploading status. For u42 the relative path
                    // is profiles/u42.jpg, and the parent is the user id followed by
                    // /profiles/u42.jpg.
                    var fileItem = new FileItem();
                    fileItem.FileId = userId;
                    fileItem.CreatedTime = DateTime.Now;
                    fileItem.Name = Path.GetFileName(locaFile);
                    fileItem.Extension = Path.GetExtension(locaFile);
                    fileItem.RelativePath = "profiles/" + Path.GetFileName(locaFile);
                    fileItem.Parent = "/" + userID + "/profiles/" + Path.GetFileName(locaFile);
                    fileItem.FilePath = Path.GetFileName(locaFile);
                    fileItem.MessageToken = null;
                    fileItem.Type = FileItemType.Profile;
                    fileItem.MessageType = MessageType.Image;
                    fileItem.Thumbnail = null;
                    fileItem.FileTrackId = null;
                    fileItem.Status = FileStatus.Uploading;
                    // The item is added only if no entry with that parent and file name is stored
                    // yet. The download is requested either way.
                    var isAlreadyExist = RealmDatabase.CheckIfDirectoryExist(userID, fileItem.Parent, fileItem.FilePath);
                    if (!isAlreadyExist)
                    {
                        RealmDatabase.AddFileItem(userID, fileItem);
                    }
                    Context.ActorSelection("../cloudStorage").Tell(new DownloadFile(fileItem.FileId, fileItem.RelativePath,
                        locaFile, 0, FileItemType.Profile, true));
                }
                else
                {
                    // For an existing item the transfer history is set to Paused, its status to
                    // Uploading, and a fresh download of the same relative path is requested.
                    RealmDatabase.ChangeTransferHistoryStatus(ActorSystemRefs.ActiveAccount, existingFile.FileId, TransferStatus.Paused);
                    ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(existingFile.FileId, FileStatus.Uploading));
                    Context.ActorSelection("../cloudStorage").Tell(new DownloadFile(existingFile.FileId, existingFile.RelativePath,
                        locaFile, 0, FileItemType.Profile, true));
                }              
                // Both branches end by acknowledging the server event.
                HandleSendServerEventAck(new SendServerEventAck(new List<string> { msg.EventId }));
            }
        }
        /// <summary>
        /// Tells the server that an avatar was removed. The client event type is DeleteAvtar and
        /// IsAvatar is set false.
        /// </summary>
        private void HandleProfileRemoveRequestToServer(ProfileRemoved _profileRequest)
        {
            var cltReqst = new SendClientEventRequest();
            var info = new ProfilePicInfo();
            info.IsAvatar = false;
            // The user picture id is set first for every type. A group removal therefore carries
            // the id in both the user and the group fields.
            info.UserProilePictureId = _profileRequest.UserId;
            if (_profileRequest.Type == FriendType.Contact)
                info.UserProilePictureId = _profileRequest.UserId;
            else
                info.GroupIdProilePictureId = _profileRequest.UserId;
            var json = JsonConvert.SerializeObject(info);
            cltReqst.Data = json;
            cltReqst.SenderUserId = userID;
            cltReqst.SenderDeviceId = deviceId;
            cltReqst.Type = ClientEventType.DeleteAvtar;
            if (client != null)
            {
                client.SendRequest(cltReqst);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(cltReqst);
            }
        }
        /// <summary>
        /// Deletes a local profile picture and its thumbnail, then tells the account manager.
        /// Nothing happens when ProfileBasePath is null.
        /// </summary>
        private void HandleProfileDelete(string _userID)
        {
            var userSettings = new AccountSettings(userID);
            if (userSettings.ProfileBasePath != null)
            {
                var locaFile = Path.Combine(userSettings.ProfileBasePath, _userID + ".jpg");
                // A file is deleted only when its path stays inside the profile folder and the
                // file exists. A missing file is not an error.
                if (IsWithinFolder(userSettings.ProfileBasePath, locaFile) && File.Exists(locaFile))
                {
                    File.Delete(locaFile);
                }
                // The thumbnail folder is checked separately, with the same rule.
                var thumpPath = Path.Combine(userSettings.ProfileThumbNailBasePath, _userID + ".jpg");
                if (IsWithinFolder(userSettings.ProfileThumbNailBasePath, thumpPath) && File.Exists(thumpPath))
                {
                    File.Delete(thumpPath);
                }
                // The notice always uses FriendType.Contact, even for a group id, with false as
                // the last argument.
                ActorSystemRefs.AccountManager.Tell(new ProfileRemoved(_userID, FriendType.Contact, false));
            }
        }
        /// <summary>
        /// Returns true when filePath, once made absolute, lies under baseFolder. An empty base
        /// folder means the current directory.
        /// </summary>
        private static bool IsWithinFolder(string baseFolder, string filePath)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // A trailing separator is appended, so a base of /a/prof does not match /a/profiles/x.
            // Only real children of the folder pass.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            var fullPath = Path.GetFullPath(filePath);
            // Ordinal comparison is case-sensitive, so paths differing only in letter case do not
            // match. Path.GetFullPath throws on paths it cannot resolve.
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }
        /// <summary>
        /// Renames a group on the server. The device id comes from the message and the user id from
        /// this actor.
        /// </summary>
        private void HandleEditGroupNameRequest(EditGroupName _groupInfo)
        {
            var editName = new EditGroupNameRequest();
            editName.GroupId = _groupInfo.GroupId;
            editName.GroupName = _groupInfo.NewGroupName;
            editName.SenderDeviceId = _groupInfo.UserDevcieId;
            editName.SenderUserId = userID;

            if (client != null)
            {
                client.SendRequest(editName);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(editName);
            }
        }
        /// <summary>
        /// Asks the server to delete messages for everyone in a conversation. The token and
        /// track-id list is sent as JSON in Data, and SendClientEventResponse parses that same
        /// shape when applying the result locally.
        /// </summary>
        private void HandleDeleteMessageForEveryOneRequest(DeleteMessageForAll _deleteMessageForAll)
        {
            var messageRequest = new SendClientEventRequest();
            messageRequest.SenderUserId = userID;
            messageRequest.ReceiverUserId = _deleteMessageForAll.ConversationFriendId;
            messageRequest.SenderDeviceId = deviceId;
            messageRequest.Type = ClientEventType.DeleteMessageTrackForAll;
            var data = JsonConvert.SerializeObject(_deleteMessageForAll.Messagetarackdata);
            messageRequest.Data = data;
            if (client != null)
            {
                client.SendRequest(messageRequest);
            }
            if (signalRClient != null)
            {
                signalRClient.SendRequest(messageRequest);
            }
        }
    }
}
