// Stand-in for the back end of Landatro CSuite: what the chat server does with each request the
// client sends (ConnectionActor), and the answers and events the client handles.
using System;
using System.Collections.Generic;
using System.Linq;
using DotNetty.Transport.Channels;
using ESS.ServerClient.Core.Events;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using Newtonsoft.Json;
using ClientEventType = Landatro.CSuite.Core.Requests.ClientEventType;

namespace Landatro.CSuite.Server
{
    public partial class ChatServer
    {
        // Message token -> the device that sent it, for delivery and seen notifications.
        readonly Dictionary<string, string> senders = new Dictionary<string, string>();
        readonly Dictionary<string, long> lastSeen = new Dictionary<string, long>();
        // Track id -> the user who sent the tracked message, to whom its track events go.
        readonly Dictionary<string, string> trackers = new Dictionary<string, string>();

        void Handle(IChannel channel, BaseRequest request)
        {
            if (request is AuthenticationRequestV1 auth)
            {
                Authenticate(channel, auth);
                return;
            }
            if (!sessions.TryGetValue(channel, out var me))
            {
                return;
            }
            var user = store.FindUser(me.UserId);
            switch (request)
            {
                case FetchFriendsRequest r:
                    Push(me.DeviceId, new IncomingFriendsPageV1
                    {
                        EventId = NewId(),
                        Items = store.Users.Where(u => u.TenantId == user.TenantId && u.UserId != user.UserId)
                            .Select(u => new FriendV1(u.UserId, u.Email, u.VoiceNumber, u.DisplayName, FriendType.Contact,
                                store.DevicesOf(u.UserId).Select(d => d.DeviceId).ToArray(), false, u.DisplayName)).ToArray()
                    }, MissedEventType.GetFriendsPage);
                    break;
                case GetMyAccountInfoRequest r:
                    Push(me.DeviceId, ServerEvent(ServerEventType.SaveAccountInformation, new MyAccountInfoV1(user.VoiceNumber, user.VoicePassword, store.VoiceHost,
                        Program.ContainerSas(blobPort, user.TenantId), store.DevicesOf(user.UserId).ToArray())), MissedEventType.ServerEvent);
                    break;
                case SendMessageRequestV2 r:
                    var targets = store.Groups.TryGetValue(r.ReceiverDeviceId ?? "", out var toGroup)
                        ? store.Devices.Where(d => toGroup.Members.Contains(me.UserId) && toGroup.Members.Contains(d.UserId) && d.DeviceId != me.DeviceId).ToList()
                        : store.Devices.Where(d => d.DeviceId == r.ReceiverDeviceId).ToList();
                    senders[r.MessageToken] = me.DeviceId;
                    trackers[r.TrackId ?? ""] = me.UserId;
                    foreach (var device in targets)
                    {
                        Push(device.DeviceId, new IncomingMessageV1
                        {
                            EventId = r.MessageToken, CreatedAt = r.CreatedAt, FromUserId = me.UserId, ToUserId = r.ReceiverUserId, FromDeviceId = me.DeviceId,
                            ReceiverDeviceId = device.DeviceId, Text = r.Message, MessageType = r.MessageType, GroupId = r.GroupId, EvaporateTime = r.EvaporateTime,
                            TrackId = r.TrackId, IsReplyMsg = r.IsReplyMsg, ReplyMessageToken = r.ReplyMessageToken
                        }, MissedEventType.Message);
                    }
                    Answer(channel, new SendMessageResponseV1
                    {
                        Error = targets.Count > 0 ? Errors.OK : Errors.SendMessage_ReceiversNotFound, MessageToken = r.MessageToken, ReceiverDeviceId = r.ReceiverDeviceId
                    });
                    break;
                case MessageReceivedStatusAcknowledgeRequestV1 r:
                    Acknowledged(me, MissedEventType.Message, r.MessagesTokens);
                    foreach (var token in r.MessagesTokens.Where(senders.ContainsKey))
                    {
                        Push(senders[token], new DeliveryNotification { EventId = token, SenderDeviceId = me.DeviceId, CreatedAt = r.ReceivedAt }, MissedEventType.DeliveryNotification);
                    }
                    break;
                case MessageDeliveredStatusAcknowledgeRequestV1 r:
                    Acknowledged(me, MissedEventType.DeliveryNotification, r.MessageTokens);
                    break;
                case MessageSeenStatusAcknowledgeRequestV1 r:
                    Acknowledged(me, MissedEventType.SeenNotification, r.MessageTokens);
                    break;
                case GroupChangedAcknowledgeRequestV1 r:
                    Acknowledged(me, MissedEventType.GroupEvent, r.EventId);
                    break;
                case ServerEventReceivedStatusAcknowledgeRequestV1 r:
                    Acknowledged(me, MissedEventType.ServerEvent, r.EventIds);
                    break;
                case IncomingFriendsPageReceivedAcknowledgeRequestV1 r:
                    Acknowledged(me, MissedEventType.GetFriendsPage, r.EventIds);
                    break;
                case MessageTrackingEventReceivedAcknowledgeRequestV1 r:
                    Acknowledged(me, MissedEventType.MessageTrackEvent, r.EventIds);
                    break;
                case MarkMessageAsSeenRequestV1 r:
                    foreach (var token in r.MessageAsSeenTokens.Where(senders.ContainsKey))
                    {
                        Push(senders[token], new SeenNotification { EventId = token, SenderDeviceId = me.DeviceId, CreatedAt = r.SeenAt }, MissedEventType.SeenNotification);
                    }
                    Answer(channel, new MarkMessageAsSeenResponseV1 { Success = true, MessageToken = r.MessageAsSeenTokens, ReceiverDeviceId = me.DeviceId });
                    break;
                case SendIsTypingRequest r:
                    PushToUsers(Conversation(r.GroupId, r.ReceiverUserId).Where(u => u != me.UserId), null, MissedEventType.ServerEvent, d => new IsTypingNotification
                    {
                        SenderUserId = me.UserId, IsTyping = r.IsTyping, GroupId = r.GroupId, ReceiverDeviceId = d.DeviceId
                    }, false);
                    break;
                case SendClientEventRequest r:
                    ClientEvent(channel, me, r);
                    break;
                case SendJingleEventRequestV1 r:
                    var callees = store.Devices.Where(d => d.DeviceId == r.ReceiverDeviceId || (string.IsNullOrEmpty(r.ReceiverDeviceId) && r.RecipientIds.Contains(d.UserId) && d.DeviceId != me.DeviceId)).ToList();
                    // A call to someone with no phone on line is turned away at once, as a PBX turns away a
                    // call to a number that isn't registered: the caller's call ends, the callee unavailable.
                    var unreachable = r.Action == CallActionType.JingleRequest && !callees.Any(d => online.ContainsKey(d.DeviceId));
                    foreach (var device in unreachable ? new List<DeviceInfo> { me } : callees)
                    {
                        Push(device.DeviceId, new JingleEventV1
                        {
                            SenderUserId = me.UserId, Initiator = r.Initiator, RecipientId = r.RecipientIds, SenderDeviceId = me.DeviceId, ReceiverDeviceId = device.DeviceId,
                            CallType = r.CallType, Displayname = r.Displayname, Action = unreachable ? CallActionType.SessionTerminate : r.Action, VoiceCallSid = r.VoiceCallSid, VoiceCallType = r.VoiceCallType,
                            ConferenceRoomNo = r.ConferenceRoomNo, ConferenceCallName = r.ConferenceCallName, IsCallActive = r.IsCallActive, IsGroupCall = r.IsGroupCall,
                            ReasonForCallDisconnection = unreachable ? CallDisconnectedReason.Unavailable : r.ReasonForCallDisconnection, CallCreatedTime = r.CallCreatedTime, ConferenceCallId = r.ConferenceCallId
                        }, MissedEventType.ServerEvent, false);
                    }
                    break;
                case SendMessageTrackEventRequest r:
                    if (trackers.TryGetValue(JsonConvert.DeserializeObject<FileTrackInfo>(r.Data).TrackId ?? "", out var tracker))
                    {
                        PushToUsers(new[] { tracker }, me.DeviceId, MissedEventType.MessageTrackEvent, d => new MessageTrackEvent { EventId = NewId(), EventType = r.EventType, Data = r.Data });
                    }
                    Answer(channel, new SendMessageTrackEventResponse { Error = Errors.OK });
                    break;
                case RemoveUserDeviceRequest r:
                    var removed = r.ClientEventRequest.ReceiverDeviceId;
                    // A logout may come over the link of another account on the same phone (an
                    // account deleted while another is active): it names that account's device.
                    string owner;
                    lock (store) owner = r.ClientEventRequest.Type == Landatro.CSuite.Core.Events.ClientEventType.Logout ? store.Devices.FirstOrDefault(d => d.DeviceId == removed)?.UserId ?? me.UserId : me.UserId;
                    Answer(channel, new RemoveUserDeviceResponse
                    {
                        RemovedDeviceId = removed, Error = store.DevicesOf(owner).Any(d => d.DeviceId == removed) ? Errors.OK : Errors.DeviceAlreadyRemoved
                    });
                    RemoveDevice(owner, removed, me.DeviceId);
                    break;
                case CreateGroupChatRequestV1 r:
                    var created = new Group { Id = NewId(), Name = r.GroupName, Members = new[] { me.UserId }.Union(r.Participants).ToList(), Admins = { me.UserId } };
                    store.Groups[created.Id] = created;
                    Answer(channel, new CreateGroupChatResponse { Error = Errors.OK, GroupId = created.Id, GroupName = created.Name, CreatedAt = r.CreatedTime });
                    GroupChanged(created, ChangesType.Joined, me, created.Members);
                    break;
                case AddParticipantsRequestV1 r:
                    Group(me, r.GroupId, group =>
                    {
                        group.Members = group.Members.Union(r.ParticipantIds).ToList();
                        Answer(channel, new AddParticipantsResponse { Error = Errors.OK, GroupId = group.Id, ReceiverDeviceId = me.DeviceId });
                        GroupChanged(group, ChangesType.Joined, me, group.Members);
                    });
                    break;
                case KickParticipantsRequestV1 r:
                    Group(me, r.GroupId, group =>
                    {
                        Answer(channel, new KickParticipantsResponse { Error = Errors.OK, GroupId = group.Id, ReceiverDeviceId = me.DeviceId, RemovedParticipants = r.ParticipantIds.ToList() });
                        GroupChanged(group, ChangesType.Removed, me, r.ParticipantIds);
                        group.Members.RemoveAll(r.ParticipantIds.Contains);
                        group.Admins.RemoveAll(r.ParticipantIds.Contains);
                    });
                    break;
                case MakeAsAdminRequest r:
                    Group(me, r.GroupId, group =>
                    {
                        group.Admins.Remove(r.Participant.UserId);
                        if (r.Participant.IsAdmin)
                        {
                            group.Admins.Add(r.Participant.UserId);
                        }
                        Answer(channel, new MakeAsAdminResponse { Error = Errors.OK, GroupId = group.Id, ReceiverDeviceId = me.DeviceId, Participant = r.Participant });
                        GroupChanged(group, ChangesType.Make_As_Admin, me, new[] { r.Participant.UserId });
                    });
                    break;
                case LeaveGroupRequest r:
                    Group(me, r.GroupId, group =>
                    {
                        Answer(channel, new LeaveGroupResponse { Error = Errors.OK, GroupId = group.Id, ReceiverDeviceId = me.DeviceId, LeftByUserId = me.UserId });
                        GroupChanged(group, ChangesType.Exited, me, new[] { me.UserId });
                        group.Members.Remove(me.UserId);
                        group.Admins.Remove(me.UserId);
                        if (group.Admins.Count == 0 && group.Members.Count > 0)
                        {
                            group.Admins.Add(group.Members[0]);
                            GroupChanged(group, ChangesType.New_Admin, me, new[] { group.Members[0] });
                        }
                    });
                    break;
                case RemoveGroupRequest r:
                    Group(me, r.GroupId, group =>
                    {
                        Answer(channel, new RemoveGroupResponse { Error = Errors.OK, GroupId = group.Id, ReceiverDeviceId = me.DeviceId });
                        GroupChanged(group, ChangesType.GroupRemoved, me, group.Members);
                        store.Groups.Remove(group.Id);
                    });
                    break;
                case EditGroupNameRequest r:
                    Group(me, r.GroupId, group =>
                    {
                        group.Name = r.GroupName;
                        Answer(channel, new EditGroupNameResponse { Error = Errors.OK, GroupId = group.Id, GroupName = group.Name, ReceiverDeviceId = me.DeviceId });
                        GroupChanged(group, ChangesType.NameUpdated, me, new string[0]);
                    });
                    break;
            }
        }

        /// <summary>
        /// The device has the events of this kind with these ids: they wait for it no longer.
        /// </summary>
        void Acknowledged(DeviceInfo me, MissedEventType type, IEnumerable<string> ids)
        {
            missed.GetValueOrDefault(me.DeviceId)?.RemoveAll(e => e.Type == type && ids.Contains(e.Event.EventId));
        }

        void Authenticate(IChannel channel, AuthenticationRequestV1 request)
        {
            var user = store.Users.FirstOrDefault(u => u.UserId == request.UserId && u.TenantId == request.TenantId);
            var device = store.Devices.FirstOrDefault(d => d.UserId == request.UserId && d.DeviceId == request.DeviceId);
            var error = user == null ? Errors.UserRemoved
                : store.RemovedDevices.Contains(request.DeviceId) ? Errors.UserDeviceRemoved
                : user.Licence == "expired" ? Errors.AccountLicenseReached
                : device == null && store.DevicesOf(user.UserId).Count >= user.DeviceLimit ? Errors.MaximumNoOfDevicesReached
                : Errors.OK;
            Answer(channel, new AuthenticationResponseV1 { Error = error, Message = error == Errors.AccountLicenseReached ? "The licence of this account has expired." : null });
            if (error != Errors.OK)
            {
                return;
            }
            var isNew = device == null;
            device = device ?? new DeviceInfo(request.UserId, request.DeviceId, request.DeviceName, request.PlatformType, request.Version, request.TenantId);
            online[device.DeviceId] = channel;
            sessions[channel] = device;
            if (missed.TryGetValue(device.DeviceId, out var waiting))
            {
                // They wait on until the device acknowledges them.
                var events = waiting.ToList();
                while (events.Count > 0)
                {
                    var type = events[0].Type;
                    var run = events.TakeWhile(e => e.Type == type).Take(20).Select(e => e.Event).ToArray();
                    events.RemoveRange(0, run.Length);
                    Send(channel, new OfflineMissedEventV1 { Type = type, OfflineMissedMessages = run }, "encpushedeventV1");
                }
            }
            if (isNew)
            {
                // The new device learns every device of its tenant, and they learn of it.
                store.Devices.Add(device);
                var tenant = TenantUserIds(user.UserId);
                foreach (var other in store.Devices.Where(d => tenant.Contains(d.UserId)).ToList())
                {
                    Push(device.DeviceId, ServerEvent(ServerEventType.UserDeviceAdded, other), MissedEventType.ServerEvent);
                }
                PushToUsers(tenant, device.DeviceId, MissedEventType.ServerEvent, d => ServerEvent(ServerEventType.UserDeviceAdded, device));
            }
            TellPresence(user.UserId);
        }

        void ClientEvent(IChannel channel, DeviceInfo me, SendClientEventRequest request)
        {
            var response = new SendClientEventResponse { Error = Errors.OK, Type = request.Type, Data = request.Data, ConversationFriendId = request.ReceiverUserId };
            var tenant = TenantUserIds(me.UserId);
            switch (request.Type)
            {
                case ClientEventType.CreateAvatar:
                case ClientEventType.UpdateAvatar:
                    PushToUsers(tenant, me.DeviceId, MissedEventType.ServerEvent, d => ServerEvent(ServerEventType.DownloadProfile, request.Data));
                    break;
                case ClientEventType.DeleteAvtar:
                    PushToUsers(tenant, me.DeviceId, MissedEventType.ServerEvent, d => ServerEvent(ServerEventType.DeleteProfile, request.Data));
                    break;
                case ClientEventType.CreateCustomUserStatus:
                    response.Status = string.IsNullOrEmpty(request.Data) ? UserStatus.Default : UserStatus.StatusMessage;
                    // A cleared status does not wait: the client neither keeps nor acknowledges an empty one.
                    PushToUsers(tenant, me.DeviceId, MissedEventType.ServerEvent, d => ServerEvent(ServerEventType.UserStatusMessage,
                        new UserStatusMessage(me.UserId, request.Data, DateTimeOffset.UtcNow.UtcTicks)), response.Status == UserStatus.StatusMessage);
                    break;
                // The last-seen request of a chat: online, or when last seen.
                case ClientEventType.UserFineTuning:
                    var presence = PresenceOf(request.ReceiverUserId);
                    response.Type = ClientEventType.LastSeenChange;
                    response.OpponentUserId = request.ReceiverUserId;
                    response.Status = presence.Status == Presence.Online ? UserStatus.Online : UserStatus.LastSeen;
                    response.LastSeendate = presence.LastSeenTime;
                    response.Error = presence.LastSeenTime == 0 ? Errors.UserLastSeenNotFound : Errors.OK;
                    break;
                case ClientEventType.DeleteMessageTrackForAll:
                    var group = store.Groups.ContainsKey(request.ReceiverUserId ?? "");
                    PushToUsers(Conversation(request.ReceiverUserId, request.ReceiverUserId).Union(new[] { me.UserId }), me.DeviceId, MissedEventType.ServerEvent,
                        d => ServerEvent(ServerEventType.DeleteMessageForAll, new DeleteMessageForEveryOne
                        {
                            Data = request.Data, ConverSationFriendId = group || d.UserId == me.UserId ? request.ReceiverUserId : me.UserId
                        }));
                    break;
            }
            Answer(channel, response);
        }

        /// <summary>
        /// The users of a conversation: the group's members, or the one user.
        /// </summary>
        IEnumerable<string> Conversation(string groupId, string userId)
        {
            return store.Groups.TryGetValue(groupId ?? "", out var group) ? group.Members.ToList() : new List<string> { userId };
        }

        /// <summary>
        /// Makes the change when the group exists and the user is one of its members.
        /// </summary>
        void Group(DeviceInfo me, string groupId, Action<Group> change)
        {
            if (store.Groups.TryGetValue(groupId ?? "", out var group) && group.Members.Contains(me.UserId))
            {
                change(group);
            }
        }

        /// <summary>
        /// Tells every member (and those the change concerns) what changed in the group, except the
        /// device that asked for the change.
        /// </summary>
        void GroupChanged(Group group, ChangesType type, DeviceInfo me, IEnumerable<string> concerned)
        {
            var participants = concerned.Select(id => new GroupChatParticipant
            {
                UserId = id, Name = store.FindUser(id)?.DisplayName, IsAdmin = group.Admins.Contains(id)
            }).ToArray();
            PushToUsers(group.Members.Union(concerned), me.DeviceId, MissedEventType.GroupEvent, d => new GroupChangedNotificationV1
            {
                EventId = NewId(), Type = type, GroupId = group.Id, Name = group.Name, OwnerId = group.Admins.FirstOrDefault(), ChangesAuthorId = me.UserId,
                AddOrRemoveBy = me.UserId, Participants = participants, ReceiverDeviceId = d.DeviceId
            });
        }

        UserPresenceMessage PresenceOf(string userId)
        {
            var isOnline = store.Devices.Any(d => d.UserId == userId && online.ContainsKey(d.DeviceId));
            return new UserPresenceMessage
            {
                UserId = userId, Status = isOnline ? Presence.Online : Presence.Offline,
                LastSeenTime = isOnline ? DateTimeOffset.UtcNow.UtcTicks : lastSeen.GetValueOrDefault(userId)
            };
        }

        /// <summary>
        /// Tells the tenant's online devices whether the user is online now.
        /// </summary>
        void TellPresence(string userId)
        {
            PushToUsers(TenantUserIds(userId).Where(u => u != userId), null, MissedEventType.ServerEvent,
                d => ServerEvent(ServerEventType.UserLivePresence, PresenceOf(userId)), false);
        }
    }
}
