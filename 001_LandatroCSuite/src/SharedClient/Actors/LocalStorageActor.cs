/*
 * Keeps one account's local Realm database in step with incoming Akka messages and tells
 * interested actors about the changes. Other actors register through Subscribe and Unsubscribe
 * messages, which only edit in-memory subscriber sets. Data messages are routed by their runtime
 * type name to handler methods. Those handlers open the account's Realm, write inside a
 * transaction, and then either fan the change out to the matching subscriber set or acknowledge a
 * server event to the sibling connection actor. The account id and the subscriber sets are the
 * shared state, and they live only as long as this actor. The constructor must register the
 * handler through Ready, and it queues a UserStatus message to itself that is handled once message
 * processing begins.
 */
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Messages.VoIPCallManager;
using Landatro.CSuite.SharedClient.Models;
using Newtonsoft.Json;
using Realms;
using Serilog;
using System;
using System.Collections.Generic;
using DeviceInfo = Landatro.CSuite.Core.Entities.DeviceInfo;
using UserStatus = Landatro.CSuite.SharedClient.Models.UserStatus;
namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Account id handed to RealmDatabase.GetInstance and RealmDatabase.GetFriend by the
        /// handlers here, so every read and write goes to this account's database. It is set once,
        /// in the constructor.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Logger taken from the actor context. This initializer runs while Akka constructs the
        /// actor, which is the only time Context is available to a field initializer.
        /// </summary>
        readonly ILoggingAdapter _log = Context.GetLogger();
        /// <summary>
        /// Each kind of change has its own set of actors to notify. Because these are HashSets,
        /// subscribing the same actor twice leaves one entry, and unsubscribing an actor that never
        /// subscribed does nothing.
        /// </summary>
        protected HashSet<IActorRef> FriendsSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> FilesSubscribers = new HashSet<IActorRef>();
        /// <summary>
        /// Per-friend subscriptions keyed by friend id. A key exists only while its set is
        /// non-empty, because the unsubscribe case removes the key together with its last
        /// subscriber.
        /// </summary>
        protected Dictionary<string, HashSet<IActorRef>> FriendSubscribers = new Dictionary<string, HashSet<IActorRef>>();
        protected HashSet<IActorRef> MessagesSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> RecentsSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> VoiceCallLogSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> DeviceSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> NotesSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> EvaporateSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> MessageSeenStatusInfoSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> GroupInfoSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> FileTrackSubscribers = new HashSet<IActorRef>();
        protected HashSet<IActorRef> ShredMesssageSubscribers = new HashSet<IActorRef>();
        /// <summary>
        /// Builds the actor for one account. The order matters: the id is stored before anything
        /// can use it, the self-message is only queued, and Ready registers the handler that will
        /// later process that message.
        /// </summary>
        public LocalStorageActor(string accountId)
        {
            var settings = new AppSettings();
            _accountId = accountId;
            // Tell only enqueues the message. The empty UserStatus is processed later by the
            // handler that Ready registers, in the UserStatus case, which awaits
            // HandleSaveUserStatus.
            Self.Tell(new UserStatus());
            
            // A ReceiveActor takes its handlers from registrations made during construction.
            // Without this call, every message, including the UserStatus queued above, would go
            // unhandled.
            Ready();
        }

        /// <summary>
        /// Opens the database file named "dbName" at schema version 2 and keeps the instance only
        /// in a local variable.
        /// </summary>
        void PerformMigration()
        {
            //migration 
            var configuration = new RealmConfiguration("dbName");
            configuration.SchemaVersion = 2;
            // Realm calls this callback while opening a file whose stored schema version is lower
            // than SchemaVersion. Because the body is empty, only Realm's own handling of added
            // and removed properties takes place.
            configuration.MigrationCallback = (migration, oldSchemaVersion) =>
            {
            };

            RealmConfiguration var = configuration;
            var realm = Realm.GetInstance(var);
        }

        /// <summary>
        /// Registers the single message handler that covers every message this actor understands.
        /// </summary>
        private void Ready()
        {
            
            // Registered with ReceiveAsync, so Akka holds the mailbox until the returned task
            // completes. The awaited cases, UserStatus and SaveVoiceCallLog, therefore finish
            // before the next message starts. Handlers called without await, such as the async
            // void ones, return at their first await, and the next message can begin while their
            // write is still running.
            ReceiveAsync<object>(async obj =>
            {
                // Matches on the type's simple name, not its full name. For example,
                // nameof(Messages.AddFileItem) yields "AddFileItem", so two message types that
                // share a simple name reach the same case. The as-cast then gives null for
                // whichever one is not the case's type. A type with no matching case leaves the
                // switch without any effect.
                switch (obj.GetType().Name)
                {
                    // Subscribe and unsubscribe cases only change the in-memory sets. They write
                    // nothing to the database and send no reply.
                    case nameof(SubscribeToFriends):
                        SubscribeToFriends stf = obj as SubscribeToFriends;
                        FriendsSubscribers.Add(stf.Subscriber);

                        break;
                    case nameof(SubscribeToFriend):
                        SubscribeToFriend stff = obj as SubscribeToFriend;
                        // The first subscriber for a friend creates that friend's set, and later
                        // subscribers join it. Example: A then B subscribe to "f1", giving
                        // FriendSubscribers["f1"] = {A, B}.
                        if (FriendSubscribers.ContainsKey(stff.Friend))
                        {
                            FriendSubscribers[stff.Friend].Add(stff.Subscriber);
                        }
                        else
                        {
                            FriendSubscribers[stff.Friend] = new HashSet<IActorRef>();
                            FriendSubscribers[stff.Friend].Add(stff.Subscriber);
                        }

                        break;
                    case nameof(SubscribeToMessages):
                        SubscribeToMessages stm = obj as SubscribeToMessages;
                        MessagesSubscribers.Add(stm.Subscriber);

                        break;

                    case nameof(UnsubscribeFromFriends):
                        UnsubscribeFromFriends utf = obj as UnsubscribeFromFriends;
                        FriendsSubscribers.Remove(utf.Subscriber);

                        break;
                    case nameof(UnsubscribeFromFriend):
                        UnsubscribeFromFriend utff = obj as UnsubscribeFromFriend;
                        // Nothing to remove when no one subscribed to this friend, for example
                        // after a repeated unsubscribe.
                        if (!FriendSubscribers.ContainsKey(utff.Friend))
                        {
                            break;
                        }
                        FriendSubscribers[utff.Friend].Remove(utff.Subscriber);
                        // Continuing the example: A unsubscribes, leaving {B}; B unsubscribes,
                        // leaving an empty set, so the "f1" key is removed. The next
                        // SubscribeToFriend for "f1" then creates a fresh set.
                        if (FriendSubscribers[utff.Friend].Count == 0)
                        {
                            FriendSubscribers.Remove(utff.Friend);
                        }

                        break;
                    case nameof(UnsubscribeFromMessages):
                        UnsubscribeFromMessages utm = obj as UnsubscribeFromMessages;
                        MessagesSubscribers.Remove(utm.Subscriber);

                        break;
                    case nameof(SubscribeToFiles):
                        SubscribeToFiles stfi = obj as SubscribeToFiles;
                        FilesSubscribers.Add(stfi.Subscriber);

                        break;
                    case nameof(UnsubscribeFromFiles):
                        UnsubscribeFromFiles utfi = obj as UnsubscribeFromFiles;
                        FilesSubscribers.Remove(utfi.Subscriber);

                        break;
                    case nameof(SubscribeToRecents):
                        SubscribeToRecents str = obj as SubscribeToRecents;
                        RecentsSubscribers.Add(str.Subscriber);

                        break;
                    case nameof(UnsubscribeFromRecents):
                        UnsubscribeFromRecents utr = obj as UnsubscribeFromRecents;
                        RecentsSubscribers.Remove(utr.Subscriber);

                        break;
                    case nameof(SubscribeToDevices):
                        SubscribeToDevices std = obj as SubscribeToDevices;
                        DeviceSubscribers.Add(std.Subscriber);

                        break;
                    case nameof(UnsubscribeFromDevices):
                        UnsubscribeFromDevices utd = obj as UnsubscribeFromDevices;
                        DeviceSubscribers.Remove(utd.Subscriber);

                        break;
                    case nameof(SubscribeToVoiceCallLog):
                        SubscribeToVoiceCallLog stvc = obj as SubscribeToVoiceCallLog;
                        VoiceCallLogSubscribers.Add(stvc.Subscriber);
                        break;
                    case nameof(UnsubscribeFromVoiceCallLog):
                        UnsubscribeFromVoiceCallLog utvc = obj as UnsubscribeFromVoiceCallLog;
                        VoiceCallLogSubscribers.Remove(utvc.Subscriber);
                        break;
                    case nameof(SaveAccountInformation):
                        SaveAccountInformation sai = obj as SaveAccountInformation;
                        // Saves the account's device list, may register a VoIP number, and
                        // acknowledges the server event. See HandleSaveAccountInformation below.
                        HandleSaveAccountInformation(sai);
                        break;

                    case nameof(SubscribeToGroupInfo):
                        SubscribeToGroupInfo stgr = obj as SubscribeToGroupInfo;
                        GroupInfoSubscribers.Add(stgr.Subscriber);
                        break;
                    case nameof(UnsubscribeFromGroupInfo):
                        UnsubscribeFromGroupInfo utgr = obj as UnsubscribeFromGroupInfo;
                        GroupInfoSubscribers.Remove(utgr.Subscriber);
                        break;

                    case nameof(SubscribeToMessageStatusInfo):
                        SubscribeToMessageStatusInfo stmgr = obj as SubscribeToMessageStatusInfo;
                        MessageSeenStatusInfoSubscribers.Add(stmgr.Subscriber);
                        break;

                    case nameof(UnSubscribeToMessageStatusInfo):
                        UnSubscribeToMessageStatusInfo stumgr = obj as UnSubscribeToMessageStatusInfo;
                        MessageSeenStatusInfoSubscribers.Remove(stumgr.Subscriber);
                        break;

                    case nameof(SubscribeToFileTrack):
                        SubscribeToFileTrack stFt = obj as SubscribeToFileTrack;
                        FileTrackSubscribers.Add(stFt.Subscriber);
                        break;
                    case nameof(UnsubscribeFromFileTrack):
                        UnsubscribeFromFileTrack utft = obj as UnsubscribeFromFileTrack;
                        FileTrackSubscribers.Remove(utft.Subscriber);
                        break;

                    case nameof(GetAccounts):
                        GetAccounts ga = obj as GetAccounts;
                        HandleGetAccounts(ga);

                        break;
                    case nameof(AddAccount):
                        AddAccount aa = obj as AddAccount;
                        HandleAddAccount(aa);

                        break;
                    case nameof(RemoveAccount):
                        RemoveAccount ra = obj as RemoveAccount;
                        HandleRemoveAccount(ra);

                        break;
                    case nameof(ReceivedFriends):
                        ReceivedFriends rf = obj as ReceivedFriends;
                        HandleReceivedFriends(rf);

                        break;
                    case nameof(UpdateFriend):
                        UpdateFriend uf = obj as UpdateFriend;
                        HandleUpdateFriend(uf);

                        break;
                    case nameof(FetchDevices):
                        FetchDevices fd = obj as FetchDevices;
                        HandleFetchDevices(fd);

                        break;

                    case nameof(RemoveDirtyRecents):
                        RemoveDirtyRecents rdr = obj as RemoveDirtyRecents;
                        HandleRemoveDirtyRecents(rdr);

                        break;

                    case nameof(SaveRecents):
                        SaveRecents sr = obj as SaveRecents;
                        HandleSaveRecents(sr);

                        break;
                    case nameof(SaveMessage):
                        SaveMessage sm = obj as SaveMessage;
                        HandleSaveMessage(sm);

                        break;
                    case nameof(UpdateMessageStatus):
                        UpdateMessageStatus ums = obj as UpdateMessageStatus;
                        HandleUpdateMessageStatus(ums);

                        break;
                    case nameof(DeleteMessages):
                        DeleteMessages dm = obj as DeleteMessages;
                        HandleDeleteMessages(dm);

                        break;
                    case nameof(DeleteRecents):
                        DeleteRecents dr = obj as DeleteRecents;
                        HandleDeleteRecents(dr);

                        break;
                    case nameof(SaveDeviceMessage):
                        SaveDeviceMessage sdm = obj as SaveDeviceMessage;
                        HandleSaveDeviceMessage(sdm);

                        break;
                    case nameof(SaveUserDevice):
                        SaveUserDevice sud = obj as SaveUserDevice;
                        HandleSaveUserDevice(sud);

                        break;
                    case nameof(DeleteUserDevice):
                        DeleteUserDevice dud = obj as DeleteUserDevice;
                        HandleDeleteUserDevice(dud);

                        break;
                    case nameof(Messages.AddFileItem):
                        Messages.AddFileItem afi = obj as Messages.AddFileItem;
                        HandleAddFileItem(afi);

                        break;


                    case nameof(Messages.AddTransferItem):
                        Messages.AddTransferItem ati = obj as Messages.AddTransferItem;
                        HandleAddTransferItem(ati);

                        break;
                    case nameof(Messages.TransferProgress):
                        Messages.TransferProgress fpu = obj as Messages.TransferProgress;
                        HandleTransferProgress(fpu);

                        break;
                    // nameof on the fully qualified name still yields "UserStatus". This is the
                    // case that receives the message the constructor sends to Self.
                    case nameof(Landatro.CSuite.SharedClient.Models.UserStatus):
                        Landatro.CSuite.SharedClient.Models.UserStatus statusMessage = obj as Landatro.CSuite.SharedClient.Models.UserStatus;
                        // Awaited, so the mailbox waits for HandleSaveUserStatus to finish before
                        // taking the next message.
                        await HandleSaveUserStatus(statusMessage);

                        break;
                    case nameof(SaveVoiceCallLog):
                        SaveVoiceCallLog svcll = obj as SaveVoiceCallLog;
                        await HandleSaveVoiceCallLog(svcll);

                        break;
                    case nameof(UpdateVoiceCallRating):
                        UpdateVoiceCallRating uvcr = obj as UpdateVoiceCallRating;
                        HandleUpdateVoiceCallRating(uvcr);

                        break;
                    case nameof(DeleteCallLogs):
                        DeleteCallLogs dcl = obj as DeleteCallLogs;
                        HandleDeleteCallLogs(dcl);

                        break;
                    case nameof(AddRecipents):
                        AddRecipents ars = obj as AddRecipents;
                        HandleAddRecipents(ars);

                        break;
                    case nameof(UpdateFileStatus):
                        UpdateFileStatus ufs = obj as UpdateFileStatus;
                        HandleUpdateFileStatus(ufs);

                        break;
                    case nameof(SaveNoteItem):
                        SaveNoteItem sni = obj as SaveNoteItem;
                        HandleSaveNoteItem(sni);

                        break;
                    case nameof(DeleteNotes):
                        DeleteNotes dn = obj as DeleteNotes;
                        HandleDeleteNotes(dn);

                        break;
                    case nameof(Messages.CustomUserStatus):
                        Messages.CustomUserStatus cus = obj as Messages.CustomUserStatus;
                        HandleCustomUserStatus(cus);

                        break;
                    case nameof(Messages.CreateGroupResponse):
                        Messages.CreateGroupResponse cgr = obj as Messages.CreateGroupResponse;
                        HandleCreateGroupResponse(cgr);

                        break;
                    case nameof(SaveGroupParticipants):
                        SaveGroupParticipants sgp = obj as SaveGroupParticipants;
                        HandleSaveGroupParticipants(sgp);

                        break;


                    case nameof(Messages.SaveDraftMessage):
                        Messages.SaveDraftMessage sdtm = obj as Messages.SaveDraftMessage;
                        HandleSaveDraftMsgItem(sdtm);
                        break;

                    case nameof(Messages.DeleteDraftMessage):
                        Messages.DeleteDraftMessage ddtm = obj as Messages.DeleteDraftMessage;
                        HandleDeleteDraftMsgItem(ddtm);
                        break;
                    case nameof(TagMessages):
                        TagMessages tm = obj as TagMessages;
                        // Only the Messages list is passed on; the rest of the request is not used
                        // here.
                        HandleTagMessages(tm.Messages);
                        break;
                    case nameof(UnTagMessages):
                        UnTagMessages untm = obj as UnTagMessages;
                        HandleUnTagMessages(untm.Messages);
                        break;
                    case nameof(AddParticipantsResult):
                        AddParticipantsResult apr = obj as AddParticipantsResult;
                        HandleAddNewParticipants(apr);
                        break;
                    case nameof(KickParticipantsResult):
                        KickParticipantsResult kickParticipantsResult = obj as KickParticipantsResult;
                        HandleKickParticipantsResult(kickParticipantsResult);

                        break;
                    case nameof(MakeOrRemoveAsGroupAdminMessageResult):
                        MakeOrRemoveAsGroupAdminMessageResult makeOrRemoveAsGroupAdminResult =
                            obj as MakeOrRemoveAsGroupAdminMessageResult;
                        HandleMakeOrRemoveAsGroupAdminResult(makeOrRemoveAsGroupAdminResult);

                        break;
                    case nameof(LeaveGroupResult):
                        LeaveGroupResult leaveGroupResult = obj as LeaveGroupResult;
                        HandleLeaveGroupResult(leaveGroupResult);

                        break;
                    case nameof(RemoveGroupResult):
                        RemoveGroupResult removeGroupResult = obj as RemoveGroupResult;
                        HandleRemoveGroupResult(removeGroupResult);
                        break;
                    case nameof(GroupChangeNotificationsResponse):
                        GroupChangeNotificationsResponse groupChangeNotificationsResponse =
                            obj as GroupChangeNotificationsResponse;
                        HandleGroupChangeNotifications(groupChangeNotificationsResponse);
                        break;

                    case nameof(DownloadIncommingFile):
                        DownloadIncommingFile dif = obj as DownloadIncommingFile;
                        HandleDownloadIncommingFile(dif);
                        break;
                    case nameof(SaveFileTrackMessage):
                        SaveFileTrackMessage sftm = obj as SaveFileTrackMessage;
                        break;
                    case nameof(DeleteEnboxFileItems):
                        DeleteEnboxFileItems dfi = obj as DeleteEnboxFileItems;
                        HandleDeleteEnboxFileItems(dfi);
                        break;
                    case nameof(UpdateFavouriteUserStaus):
                        UpdateFavouriteUserStaus ufus = obj as UpdateFavouriteUserStaus;
                        // Only the user id is passed on.
                        HandleUpdateFavouriteUserStatusObj(ufus.userId);
                        break;
                    // The evaporate actor asks for a sweep; the answer tells it when the next one is due.
                    case nameof(DeleteEvaporateMessages):
                        EvaporateMessages();
                        break;
                    case nameof(SubscribeToVaporMessages):
                        SubscribeToVaporMessages dtvm = obj as SubscribeToVaporMessages;
                        EvaporateSubscribers.Add(dtvm.Subscriber);
                        break;
                    case nameof(UnsubscribeFromVaporMessages):
                        UnsubscribeFromVaporMessages utvm = obj as UnsubscribeFromVaporMessages;
                        EvaporateSubscribers.Remove(utvm.Subscriber);
                        break;
                    case nameof(CreateBroadcastRequest):
                        CreateBroadcastRequest cbr = obj as CreateBroadcastRequest;
                        HandleNewBroadcastRequest(cbr);
                        break;
                    case nameof(BroadcastAction):
                        BroadcastAction ba = obj as BroadcastAction;
                        HandleBroadcastAction(ba);
                        break;
                    case nameof(SaveAccountSettings):
                        SaveAccountSettings sas = obj as SaveAccountSettings;
                        HandleSaveAccountSettings(sas);
                        break;
                    case nameof(SaveTackingData):
                        SaveTackingData stdt = obj as SaveTackingData;
                        HandleSaveTackingData(stdt);
                        break;
                    case nameof(OpponentUserStatus):
                        OpponentUserStatus ous = obj as OpponentUserStatus;
                        HandleOppentUserStatusUpdate(ous);
                        break;

                    case nameof(UpdateProfileStatus):
                        UpdateProfileStatus ups = obj as UpdateProfileStatus;
                        // UpdateProfileStatus and ProfileRemoved share HandleProfileChange. A
                        // removal is the same call with the added flag forced to false.
                        HandleProfileChange(ups.UserId, ups.ProfileAdded);
                        break;
                    case nameof(ProfileRemoved):
                        ProfileRemoved pr = obj as ProfileRemoved;
                        HandleProfileChange(pr.UserId, false);
                        break;
                    case nameof(SendClientEventResponse):
                        SendClientEventResponse sceres = obj as SendClientEventResponse;
                        HandleSendClientEventResponseUpdate(sceres);
                        break;
                    case nameof(SubscribeToShredMessage):
                        SubscribeToShredMessage stumgs = obj as SubscribeToShredMessage;
                        ShredMesssageSubscribers.Add(stumgs.Subscriber);
                        break;

                    case nameof(UnsubscribeToShredMessage):
                        UnsubscribeToShredMessage utsmg = obj as UnsubscribeToShredMessage;
                        ShredMesssageSubscribers.Remove(utsmg.Subscriber);
                        break;
                    // The shred screen's actor does the deleting, on the settings screen's request
                    // or on the evaporate actor's schedule.
                    case nameof(DeleteShreddedMessages):
                        // The same message instance is forwarded unchanged to every shred
                        // subscriber, and this actor deletes nothing itself. With no subscribers,
                        // the request has no effect.
                        foreach (var shredSubscriber in ShredMesssageSubscribers)
                            shredSubscriber.Tell(obj);
                        break;
                    case nameof(SubscribeToNotes):
                        // Notes subscriptions work like the others; the cast is done inline.
                        NotesSubscribers.Add((obj as SubscribeToNotes).Subscriber);
                        break;
                    case nameof(UnsubscribeFromNotes):
                        NotesSubscribers.Remove((obj as UnsubscribeFromNotes).Subscriber);
                        break;
                    case nameof(FetchMyDevicesInfo):
                        HandleFetchMyDevicesInfo(obj as FetchMyDevicesInfo);
                        break;
                    case nameof(Messages.EditGroupName):
                        EditGroupName editGroupName = obj as EditGroupName;
                        HandleEditGroupNameStatus(editGroupName);
                        break;
                    case nameof(Messages.DeleteMessageForAll):
                        DeleteMessageForAll deleteMessageForAll = obj as DeleteMessageForAll;
                        HandleDeleteMessageForEveryOne(deleteMessageForAll);
                        break;
                }
            });
        }

        /// <summary>
        /// Deletes notes by primary key in one write transaction, then sends each notes subscriber
        /// a new DeleteNotes carrying the same list. Subscribers are told only after Write returns,
        /// so a subscriber that reads the database finds the notes gone. If Write throws, the
        /// exception leaves this method and no subscriber is told.
        /// </summary>
        private void HandleDeleteNotes(DeleteNotes message)
        {
            Realm realm = RealmDatabase.GetInstance(_accountId);
            realm.Write(() =>
            {
                foreach (var noteItem in message.NotesList)
                {
                    // Find looks objects up by primary key, so NotesList must hold NoteItem keys.
                    realm.Remove(realm.Find<NoteItem>(noteItem));
                }
            });
            foreach (var notesSusbscriber in NotesSubscribers)
            {
                notesSusbscriber.Tell(new DeleteNotes(message.NotesList));
            }
        }

        /// <summary>
        /// Sends each evaporate subscriber a new DeleteEvaporateMessages carrying the same message
        /// list. It does not touch the database itself.
        /// </summary>
        private async void HandleDeleteEvaporateMessages(DeleteEvaporateMessages message)
        {
            foreach (var evaporateSubscriber in EvaporateSubscribers)
            {
                evaporateSubscriber.Tell(new DeleteEvaporateMessages(message.MessagesList));
            }

        }
        /// <summary>
        /// Sets or clears a status record. The own status uses primary key "OwnUserStatus", and
        /// another user's status uses "{OwnerId}_userStatus"; for example, OwnerId "u7" gives
        /// "u7_userStatus". The write is awaited inside an async void method, so the caller in
        /// Ready continues before it completes.
        /// </summary>
        private async void HandleCustomUserStatus(Landatro.CSuite.SharedClient.Messages.CustomUserStatus message)
        {
            Realm realm = RealmDatabase.GetInstance(_accountId);
            try
            {
                // The delete branch resets the record: status type 3, an empty text, dates copied
                // from the message, and IsDefault true.
                if (message.IsDelete)
                {
                    await realm.WriteAsync(newrealm =>
                    {
                        // The new object carries only the key and the expiry. Add with update true
                        // upserts it by primary key, and the following Find fetches the stored
                        // object so its remaining fields are set in the same write.
                        UserStatus userStatus = new UserStatus
                        {
                            Type = "OwnUserStatus",
                            _ExpiresAfter = message.ExpireTime
                        };


                        // An empty OwnerId means the user's own status. The upsert happens only on
                        // this path, so for another user only a record that is already stored is
                        // changed.
                        if (string.IsNullOrEmpty(message.OwnerId))
                        {
                            // own status


                            newrealm.Add(userStatus, true);

                            UserStatus updateUserStatus =
                                realm.Find<UserStatus>("OwnUserStatus");
                            updateUserStatus._StatusType = 3;
                            updateUserStatus._UserStatusMessage = string.Empty;
                            updateUserStatus._DateCreated = message.DateCreated;
                            updateUserStatus._DateEdited = message.DateEdited;
                            updateUserStatus._IsDefault = true;

                        }
                        else
                        {

                            var ownerStatus =
                                realm.Find<UserStatus>($"{message.OwnerId}_userStatus");

                            ownerStatus._StatusType = 3;
                            ownerStatus._UserStatusMessage = string.Empty;
                            ownerStatus._DateCreated = message.DateCreated;
                            ownerStatus._DateEdited = message.DateEdited;
                            ownerStatus._IsDefault = true;


                        }
                    });
                }
                else
                {
                    // The set branch copies status type, text and dates from the message and marks
                    // the record as not default.
                    await realm.WriteAsync(newrealm =>
                    {

                        UserStatus userStatus = new UserStatus
                        {
                            Type = "OwnUserStatus",
                            _ExpiresAfter = message.ExpireTime
                        };


                        // Same split as in the delete branch: an own status is upserted first, and
                        // another user's status is only updated.
                        if (string.IsNullOrEmpty(message.OwnerId))
                        {
                            // own status 


                            newrealm.Add(userStatus, true);

                            UserStatus updateUserStatus =
                                realm.Find<UserStatus>("OwnUserStatus");
                            updateUserStatus._StatusType = message.StatusType;
                            updateUserStatus._UserStatusMessage = message.Message;
                            updateUserStatus._DateCreated = message.DateCreated;
                            updateUserStatus._DateEdited = message.DateEdited;
                            updateUserStatus._IsDefault = false;

                        }
                        else
                        {

                            var ownerStatus =
                                realm.Find<UserStatus>($"{message.OwnerId}_userStatus");

                            // When no record is stored for this owner, nothing is written for
                            // them.
                            if (ownerStatus != null)
                            {
                                ownerStatus._StatusType = message.StatusType;
                                ownerStatus._UserStatusMessage = message.Message;
                                ownerStatus._DateCreated = message.DateCreated;
                                ownerStatus._DateEdited = message.DateEdited;
                                ownerStatus._IsDefault = false;
                            }
                        }
                    });
                }




            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Stores another user's status when the server pushes one with non-empty text, copies the
        /// text onto the matching friend record, and then acknowledges the event. A null message or
        /// one with empty text is neither stored nor acknowledged.
        /// </summary>
        private async void HandleOppentUserStatusUpdate(OpponentUserStatus opponentUserStatus)
        {

            Realm realm = RealmDatabase.GetInstance(_accountId);
            if (opponentUserStatus != null &&
                !string.IsNullOrEmpty(opponentUserStatus._UserStatusMessage))
            { try
                {
                    realm.Write(() =>
                    {
                        // The key is built from InboxId; for example, InboxId "u7" gives
                        // "u7_userStatus". This is the same key HandleCustomUserStatus looks up
                        // for OwnerId "u7". An expiry of null is stored.
                        UserStatus userStatus = new UserStatus
                        {
                            Type = $"{opponentUserStatus.InboxId}_userStatus",
                            _ExpiresAfter = null
                        };


                        // Upsert by primary key, then Find returns the stored object so the fields
                        // below are written within this same transaction.
                        realm.Add(userStatus, true);

                        UserStatus updateUserStatus =
                            realm.Find<UserStatus>($"{opponentUserStatus.InboxId}_userStatus");
                        updateUserStatus._StatusType = opponentUserStatus._StatusType;
                        updateUserStatus._UserStatusMessage = opponentUserStatus._UserStatusMessage;
                        updateUserStatus._DateCreated = opponentUserStatus._DateCreated;
                        updateUserStatus._DateEdited = opponentUserStatus._DateEdited;
                        updateUserStatus._IsDefault = false;
                        // When a friend record exists for this inbox id, its status text is set
                        // inside the same write. Otherwise only the status record changes.
                        var friend = RealmDatabase.GetFriend(opponentUserStatus.InboxId, _accountId);
                        if (friend != null)
                            friend.UserStatusmessage = opponentUserStatus._UserStatusMessage;
                    });
                    // A relative path to the sibling actor named "connection" under this actor's
                    // parent. This code runs only after Write has returned, so a failed write goes
                    // to the catch block and the event is left unacknowledged.
                    var actor = Context.ActorSelection("../connection");
                    var accknowledgeServerEvents = new List<string>();
                    // The ack carries a list, here holding just this one event id.
                    accknowledgeServerEvents.Add(opponentUserStatus._EventId);
                    actor.Tell(new SendServerEventAck(accknowledgeServerEvents)); 
                }
                catch (Exception ec)
                {
                    _log.Error("Exception  Oppent User Status Update", ec.Message);
                }
            }


        }
        /// <summary>
        /// Handles account setup data. It upserts the reported devices, registers the voice number
        /// with the VoIP call manager when audio permission is on, creates the Enbox directory, and
        /// acknowledges the server event, in that order. Any exception along the way is logged, and
        /// the steps after it, including the ack, are skipped.
        /// </summary>
        private void HandleSaveAccountInformation(SaveAccountInformation message)
        {
            // Collects the voice credentials, server IP and storage SAS token from the message.
            // The VoIP registration below reads its values from this object.
            var settings = new AccountSettings(_accountId)
            {
                VoiceUserId = message.DialingNumber,
                VoicePassword = message.VoicePassword,
                VoiceIP = message.VoiceServerIP,
                SasToken = message.AzureStorageSASToken
            };

            var realm = RealmDatabase.GetInstance(_accountId);
            try
            {
                realm.Write(() =>
                {
                    // Each device from the message is mapped to the local DeviceInfo model, with
                    // field names translated, for example Version to OSVersion.
                    foreach (var item in message.DeviceInfo)
                    {
                        var deviceinfo = new Landatro.CSuite.SharedClient.Models.DeviceInfo
                        {
                            UserId = item.UserId,
                            DeviceId = item.DeviceId,
                            DeviceName = item.DeviceName,
                            OSVersion = item.Version,
                            Platform = item.DevicePlatform,
                            CreatedTime = DateTimeOffset.UtcNow.UtcDateTime
                        };
                        // Add with update true replaces a stored object that has the same primary
                        // key, instead of adding a second copy.
                        realm.Add(deviceinfo, true);
                    }

                });

                // The VoIP number is registered only when audio permission is already enabled.
                // Otherwise this step is skipped and the remaining steps still run.
                if (SharedUtils.IsAudioPermissionEnabled)
                {
                    // Microphone
                    ActorSystemRefs.VoipCallManagerActor.Tell(new Landatro.CSuite.SharedClient.Messages.VoIPCallManager.AddVoIPNumber(_accountId,
                        new VoIPNumber(settings.VoiceIP, settings.VoiceUserId, settings.VoicePassword, 4569,
                            VoIPProtocol.IAX2)));
                }


                // Runs after the device write, so a failure here skips only the acknowledgement.
                SharedUtils.CreateEnboxDirectory();


                // The ack is sent last, so it goes out only when the device write, the VoIP
                // message and the directory creation have all completed without an exception.
                var actor = Context.ActorSelection("../connection");
                var accknowledgeServerEvents = new List<string>();
                accknowledgeServerEvents.Add(message.EventId); 
                actor.Tell(new SendServerEventAck(accknowledgeServerEvents));
                
            }
            catch (Exception ex)
            {
                _log.Error("Exception at Saving account Information", ex.Message);
            }
        }
    }
}
