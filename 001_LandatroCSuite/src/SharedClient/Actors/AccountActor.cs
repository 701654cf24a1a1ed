/*
 * Runs one account: it creates the storage, messaging, recents, cloud storage, evaporate and
 * connection child actors once the account's shares exist, then sends each incoming message to one
 * of them based on its runtime type name. Sending a chat message saves it through local storage.
 * It then goes either to each recipient device and each other device of this account, or, for
 * types that carry a file, to an upload whose FileTransferCompleted later does the same sending.
 * The list of this account's own devices is kept in memory; local storage fills it and
 * DevicesUpdated keeps it current. Until the children exist, messages that pass a null check are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Enums;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Messages.VoIPCallManager;
using Landatro.CSuite.SharedClient.Models;
using System.IO;
using Realms;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class AccountActor : ReceiveActor, ILogReceive
    {
        private readonly string UserID;
        /// <summary>
        /// Akka's adapter, used only for Info lines about device lists; PostStop logs through
        /// Serilog's static logger instead.
        /// </summary>
        private readonly ILoggingAdapter _log = Logging.GetLogger(Context);
       
        /// <summary>
        /// These stay null until InitializeActors runs, so every branch below that checks one for
        /// null drops its message until the account's shares are generated.
        /// </summary>
        private IActorRef friendsActor, messageActor, cloudStorageActor, connectionActor, localStorageActor;
        private IActorRef recentsActor, evaporateActor;
        /// <summary>
        /// Url, tokens and DeviceId stay empty until InitializeActors copies them from
        /// AccountSettings; CreateConnectionActor passes whatever these hold at that moment.
        /// </summary>
        private string Url = string.Empty;
        private string AccessToken =string.Empty;
        private string RefreshToken=string.Empty;
        private string DeviceId=string.Empty;
        private string TenantId;
        /// <summary>
        /// Only ever set, to 1, in InitializeActors; nothing here reads it.
        /// </summary>
        private int SelectedProtocolMode;
        private AccountSettings acntSettings;

        /// <summary>
        /// Device ids of this account's other devices. The current device's own id is removed from
        /// it, and messages are copied to every entry.
        /// </summary>
        private List<string> myDevices = new List<string>();

        /// <summary>
        /// Handlers must be registered in the constructor for a ReceiveActor, so Ready runs whether
        /// or not the children were made. If shares are not generated yet, a later SharesGenerated
        /// message creates them.
        /// </summary>
        public AccountActor(string accountId)
        {
            UserID = accountId;
            acntSettings = new AccountSettings(UserID);
            if (acntSettings.IsSharesGenerated)
            {
                InitializeActors();
            }
            Ready();
        }

        /// <summary>
        /// Creates the child actors under fixed names. Akka rejects a second child with the same
        /// name in one parent, so this runs once per actor instance.
        /// </summary>
        private void InitializeActors()
        {
            localStorageActor = Context.ActorOf(Props.Create(() => new LocalStorageActor(UserID)), "localstorage");
            messageActor = Context.ActorOf(Props.Create(() => new MessagingActor(UserID)), "messaging");
            recentsActor = Context.ActorOf(Props.Create(() => new RecentsActor(UserID)), "recents");
            cloudStorageActor = Context.ActorOf(Props.Create(() => new CloudStorageActor(UserID)), "cloudStorage");
            // The cloud storage child is sent FileStorageCredentials as its first message, before
            // any upload or download can reach it through this actor.
            cloudStorageActor.Tell(new FileStorageCredentials());

            evaporateActor = Context.ActorOf(Props.Create(() => new EvaporateActor(UserID)), "evaporate");

            Url = acntSettings.URL;
            DeviceId = acntSettings.DeviceId;
            AccessToken = acntSettings.AccessToken;
            RefreshToken = acntSettings.RefreshToken;
            TenantId = acntSettings.TenantID;
            // The connection child is built from the values copied just above, so these
            // assignments must come first.
            SelectedProtocolMode = 1;
            
            connectionActor = Context.ActorOf(Props.Create(() => new ConnectionActor(Url, UserID, AccessToken, DeviceId, TenantId)), "connection");
            // FetchDevices is sent with Tell, so the device list comes back to this actor's
            // List<string> handler and seeds myDevices. SubscribeToDevices then asks for
            // DevicesUpdated notices.
            localStorageActor.Tell(new FetchDevices(UserID));
            localStorageActor.Tell(new SubscribeToDevices(Self));

            // A VoIP number is registered only if a voice host is stored and audio permission is
            // granted. It always uses port 4569 with IAX2.
            if (!string.IsNullOrEmpty(acntSettings.VoiceIP) && SharedUtils.IsAudioPermissionEnabled == true)
            {
                ActorSystemRefs.VoipCallManagerActor.Tell(new AddVoIPNumber(UserID,new VoIPNumber(acntSettings.VoiceIP, acntSettings.VoiceUserId, acntSettings.VoicePassword, 4569, VoIPProtocol.IAX2)));
            }
            
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            // A stored interval of 0 means none was set and falls back to 60. For example, a
            // stored 0 gives 60 and a stored 30 gives 30. The value comes from the active
            // account's settings, not necessarily this UserID.
            SharedUtils.EvaporateIntervalTime = accountSettings.EvaporateInterval != 0 ? accountSettings.EvaporateInterval : 60;
        }

        private void Ready()
        {
            // Akka tries handlers in the order they are registered, so a List<string> is matched
            // here before the object handler below. Replies to Ask calls go to temporary actors
            // and never arrive here.
            Receive<List<string>>(msg =>
            {
                // The incoming list replaces myDevices entirely. Only the first entry equal to
                // this device's id is removed; break ends the loop right after the removal, so the
                // list is never changed while it is being enumerated.
                myDevices = msg;
                foreach (var d in myDevices)
                {
                    if (d.Equals(DeviceId))
                    {
                        myDevices.Remove(d);
                        break;
                    }
                }
            });

            ReceiveAsync<object>(async obj =>
            {
                // AppSettings is only used to supply InternalStorageBasePath for the upload and
                // retry paths.
                AppSettings appSettings = new AppSettings();

                // Messages are matched by the simple name of their runtime type. A case nameof(X)
                // therefore matches any class named X, whatever its namespace.
                switch (obj.GetType().Name)
                {

                    // An upload or download finished. The stored message is rebuilt for its media
                    // kind, read from its media flag alone (so group, broadcast and vapor kinds
                    // too), and sent to recipients; a type not listed leaves message null.
                    case nameof(FileTransferCompleted):
                        FileTransferCompleted fileTransferCompleted = obj as FileTransferCompleted;

                        SendMessage message = null;
                        // CallBackID is looked up as a file id. If no file record matches, the
                        // whole case does nothing.
                        var file = RealmDatabase.GetFileItemBasedOnFileId(UserID, fileTransferCompleted.CallBackID);
                        if (file != null)
                        {
                            var msg = RealmDatabase.GetMessage(UserID, file.MessageToken);
                            switch (msg.Type & (MessageType.Image | MessageType.Video | MessageType.Voice | MessageType.Audio | MessageType.File))
                            {
                                case MessageType.Image:
                                case MessageType.DeletedImage:
                                case MessageType.ImageReply:
                                case MessageType.DeletedImageReply:
                                    var imageMessage = new ImageMessage(msg);
                                    var imgMessageComponent = imageMessage.Serialize();
                                    message = new SendMessage(imgMessageComponent);
                                    break;

                                case MessageType.Video:
                                case MessageType.DeletedVideo:
                                case MessageType.VideoReply:
                                case MessageType.DeletedVideoReply:
                                    var videoMessage = new VideoMessage(msg);
                                    var videoMessageComponent = videoMessage.Serialize();
                                    message = new SendMessage(videoMessageComponent);
                                    break;

                                case MessageType.Voice:
                                case MessageType.Audio:
                                case MessageType.DeletedVoice:
                                case MessageType.VoiceReply:
                                case MessageType.DeletedVoiceReply:
                                    var audioMessage = new AudioMessage(msg);
                                    var audioMessageComponent = audioMessage.Serialize();
                                    message = new SendMessage(audioMessageComponent);
                                    break;

                                case MessageType.File:
                                case MessageType.DeletedFile:
                                case MessageType.FileReply:
                                case MessageType.DeletedFileReply:
                                    var fileMessage = new FileMessage(msg);
                                    var fileMessageComponent = fileMessage.Serialize();
                                    message = new SendMessage(fileMessageComponent);
                                    break;

                                default:
                                    break;
                            }
                            // The direction of the transfer is judged by the sender: this
                            // account's own message was an upload, anyone else's was a download.
                            if (msg.Sender == UserID)
                            {
                                localStorageActor.Tell(new UpdateMessageStatus(msg.MessageToken, MessageStatus.FileUploaded, DateTimeOffset.UtcNow));
                                localStorageActor.Tell(new UpdateFileStatus(file.FileId, FileStatus.Uploaded));
                            }
                            else
                            {
                                localStorageActor.Tell(new UpdateMessageStatus(msg.MessageToken, MessageStatus.FileDownloaded, DateTimeOffset.UtcNow));
                                localStorageActor.Tell(new UpdateFileStatus(file.FileId,FileStatus.Downloaded));
                            }

                            // The transfer record for this file is removed once it is done.
                            RealmDatabase.DeleteTransfrtHistory(UserID, file.FileId);

                            if (!string.IsNullOrEmpty(msg.GroupId))
                            {
                                messageActor.Tell(new SendDeviceMessage(message, msg.GroupId));
                            }
                            else
                            {
                                // This Ask uses no explicit timeout and only checks for null. An
                                // empty list therefore sends to no one and reports no failure,
                                // unlike the SendMessage branch.
                                var deviceIdsFuture = localStorageActor.Ask<List<string>>(new FetchDevices(msg.Recipient));
                                var deviceIds = await deviceIdsFuture;
                                if (deviceIds != null)
                                {
                                    foreach (var deviceId in deviceIds)
                                    {
                                        messageActor.Tell(new SendDeviceMessage(message, deviceId));
                                    }
                                }
                                else
                                {
                                    // Sender is read after the await; the ReceiveAsync handler
                                    // keeps the original sender for the rest of the message.
                                    Sender.Tell(new SendMessageFailed(MessageError.NoDevices, ""));
                                }
                                // Each other device of this account also gets the message, whether
                                // or not recipient devices were found.
                                foreach (var deviceId in myDevices)
                                {
                                    messageActor.Tell(new SendDeviceMessage(message, deviceId));
                                }
                            }

                            message = null;
                        }
                        break;

                    case nameof(FetchMyDevicesInfo):
                        // Local storage answers with a list of DeviceInfo, which is only logged
                        // here; nothing is sent back to the requester.
                        var myDevicesInfo = await localStorageActor.Ask<List<DeviceInfo>>(new FetchMyDevicesInfo());

                        if (myDevicesInfo.Count != 0)
                        {
                            _log.Info("My Device Ids Accounts: ");

                            foreach (DeviceInfo deviceDetails in myDevicesInfo)
                            {
                                _log.Info("DeviceName :" + deviceDetails.DeviceName);
                                _log.Info("DeviceId :" + deviceDetails.DeviceId);
                                _log.Info("Platform :" + deviceDetails.Platform.ToString());
                                _log.Info("OSVersion :" + deviceDetails.OSVersion);
                                _log.Info("Mobile Model :" + deviceDetails.Model);
                            }
                        }
                        break;

                    case nameof(SendBroadcastMessage):
                        SendBroadcastMessage sendBroadcastMessage = obj as SendBroadcastMessage;
                        // Forward keeps the original sender, so local storage's reply to
                        // SaveMessage goes straight to whoever asked for the broadcast. The
                        // broadcast itself is saved once, along with one recents entry.
                        localStorageActor.Forward(new SaveMessage(sendBroadcastMessage.message));
                        localStorageActor.Tell(new SaveRecents(sendBroadcastMessage.message.ReceiverId, "", sendBroadcastMessage.message.Text, RecentActivityType.sendMessage, sendBroadcastMessage.message.CreatedAt, false, sendBroadcastMessage.message.Type));
                        // Participants are read from the store of ActorSystemRefs.ActiveAccount.
                        var res = RealmDatabase.GetGroupParticipants(ActorSystemRefs.ActiveAccount, sendBroadcastMessage.broadcastId);
                        foreach (var member in res)
                        {
                            if (!string.IsNullOrEmpty(member.FriendId))
                            {
                                // Each participant with a FriendId gets its own copy under a new
                                // Guid token, status Unsent. That copy goes through the
                                // SendMessage case below as a separate message: it is saved,
                                // recorded in recents and sent to devices or uploaded.
                                var msg = new Messages.Message(Guid.NewGuid().ToString(), sendBroadcastMessage.message.SenderId, member.FriendId, sendBroadcastMessage.message.Text, sendBroadcastMessage.message.Type, sendBroadcastMessage.message.CreatedAt, sendBroadcastMessage.message.TrackId, sendBroadcastMessage.message.EvaporateTime, false, null, null, MessageStatus.Unsent);
                                Self.Tell(new SendMessage(msg));
                            }
                        }

                        break;

                    case nameof(SendMessage):
                        SendMessage sendMessage = obj as SendMessage;
                        // Sender is captured before the await so the NoDevices failure goes to the
                        // actor that asked for the send.
                        var senderActor = Sender;
                        // The save is forwarded first, so the message is stored before any device
                        // send or upload is started.
                        localStorageActor.Forward(new SaveMessage(sendMessage.Message));
                        localStorageActor.Tell(new SaveRecents(sendMessage.Message.ReceiverId, "", sendMessage.Message.Text, RecentActivityType.sendMessage, sendMessage.Message.CreatedAt, false, sendMessage.Message.Type));

                        // Types that carry a file (image, video, audio, file) go to the upload
                        // branch, and the send happens later on FileTransferCompleted. All other
                        // types are sent to devices at once.
                        if (!(sendMessage.Message.Type.HasFlag(MessageType.FileMessage) || sendMessage.Message.Type.HasFlag(MessageType.ImageMessage) || sendMessage.Message.Type.HasFlag(MessageType.VideoMessage) || sendMessage.Message.Type.HasFlag(MessageType.Audio)))
                        {
                            if (!string.IsNullOrEmpty(sendMessage.Message.GroupId))
                            {
                                // Group messages are passed with the group id as the target;
                                // per-device fan-out happens only for one-to-one messages.
                                messageActor.Tell(new SendDeviceMessage(sendMessage, sendMessage.Message.GroupId));
                            }
                            else
                            {
                                // If local storage gives no reply within 10 seconds, the awaited
                                // Ask throws instead of returning null.
                                var deviceIdsFuture = localStorageActor.Ask<List<string>>(new FetchDevices(sendMessage.Message.ReceiverId), TimeSpan.FromSeconds(10));
                                var deviceIds = await deviceIdsFuture;
                                // A null or empty device list counts as no devices. Copies to this
                                // account's other devices are still sent afterwards.
                                if (deviceIds != null && deviceIds.Count > 0)
                                {
                                    foreach (var deviceId in deviceIds)
                                    {
                                        messageActor.Tell(new SendDeviceMessage(sendMessage, deviceId));
                                    }
                                }
                                else
                                {
                                    senderActor.Tell(new SendMessageFailed(MessageError.NoDevices, ""));
                                }
                                foreach (var deviceId in myDevices)
                                {
                                    messageActor.Tell(new SendDeviceMessage(sendMessage, deviceId));
                                }
                            }
                        }
                        else
                        {
                            // Trigger file upload
                            var uploadFile = RealmDatabase.GetFileItemFromMessageToken(UserID, sendMessage.Message.MessageToken);
                            // If no file record is linked to the message token, the message stays
                            // saved but is neither uploaded nor sent.
                            if (uploadFile != null)
                            {
                                var clonedFileItem = uploadFile.Clone();
                                // The leading '/' of Parent is trimmed because Path.Combine drops
                                // the first part when the second is rooted. For example, a base of
                                // "/data/app" and a Parent of "/chat/x" give "/data/app/chat/x",
                                // and FilePath is then appended.
                                var resourceParentPath = Path.Combine(appSettings.InternalStorageBasePath, uploadFile.Parent.TrimStart('/'));
                                var fullPath = Path.Combine(resourceParentPath, uploadFile.FilePath);

                                var transferItem = new TransferHistory();
                                transferItem.FileId = uploadFile.FileId;
                                transferItem.IsDownload = false;
                                transferItem.Status = TransferStatus.InProgress;
                                transferItem.CurrentSize = 0;
                                transferItem.Priority = 1;
                                // The transfer is recorded as an upload in progress with size 0
                                // and priority 1 under the active account. FileTransferCompleted
                                // later deletes this record.
                                localStorageActor.Tell(new AddTransferItem(ActorSystemRefs.ActiveAccount,transferItem));

                                localStorageActor.Tell(new UpdateMessageStatus(sendMessage.Message.MessageToken, MessageStatus.FileUploading, DateTimeOffset.UtcNow));
                                // The upload is sent last, after the transfer record and the
                                // FileUploading status have been queued to local storage.
                                cloudStorageActor.Tell(new UploadFile(uploadFile.FileId, fullPath, uploadFile.RelativePath, FileItemType.Chat));
                            }
                        }

                        break;

                    case nameof(MarkMessageAsSeen):
                        // Forward keeps the original sender for the messaging child's reply; this
                        // case has no null check.
                        messageActor.Forward(obj);
                        break;

                    case nameof(UploadFile):
                    case nameof(DownloadFile):
                        if (cloudStorageActor == null)
                            break;
                        // Forwarded so any reply from cloud storage reaches the original
                        // requester.
                        cloudStorageActor.Forward(obj);
                        break;

                    case nameof(FileRetry):
                        FileRetry fileRetry = obj as FileRetry;
                        // FileRetry.FileItemId is used as a message token: it is mapped to the
                        // actual file id. The status updates below are also keyed by that same
                        // token, not by the file id.
                        var fileItemActualId = RealmDatabase.GetFileItemIdFromMessageToken(UserID, fileRetry.FileItemId);
                        var fileItem = RealmDatabase.GetFileItemFromFileId(UserID, fileItemActualId);

                        if (fileRetry.IsUpload)
                        {
                            var resourceParentPath = Path.Combine(appSettings.InternalStorageBasePath, fileItem.Parent.TrimStart('/'));
                            var fullPath = Path.Combine(resourceParentPath, fileItem.FilePath);

                            localStorageActor.Tell(new UpdateMessageStatus(fileRetry.FileItemId, MessageStatus.FileUploading, DateTimeOffset.UtcNow));
                            localStorageActor.Tell(new UpdateFileStatus(fileRetry.FileItemId, FileStatus.Uploading));
                            cloudStorageActor.Tell(new UploadFile(fileItem.FileId, fullPath, fileItem.RelativePath, FileItemType.Chat));
                        }
                        else
                        {
                            // Here the base path and Parent are joined by plain string
                            // concatenation before Path.Combine adds FilePath. For example,
                            // "/data/app" + "/chat/x" gives "/data/app/chat/x".
                            var path = Path.Combine(appSettings.InternalStorageBasePath + fileItem.Parent, fileItem.FilePath);

                            localStorageActor.Tell(new UpdateMessageStatus(fileRetry.FileItemId, MessageStatus.FileDownloading, DateTimeOffset.UtcNow));
                            localStorageActor.Tell(new UpdateFileStatus(fileRetry.FileItemId, FileStatus.Downloading));
                            var msg = RealmDatabase.GetMessage(ActorSystemRefs.ActiveAccount, fileItem.MessageToken);
                            // The two downloads differ only in the last argument, which is false
                            // for messages whose sender is "landatrosupport" and true for all
                            // others.
                            if (msg.Sender == "landatrosupport")
                            {
                               
                                cloudStorageActor.Tell(new DownloadFile(fileItemActualId,fileItem.RelativePath, path, Convert.ToInt32(fileItem.FileSize), FileItemType.Chat, false)); ;
                            }
                            else
                            {
                                cloudStorageActor.Tell(new DownloadFile(fileItemActualId,fileItem.RelativePath, path, Convert.ToInt32(fileItem.FileSize), FileItemType.Chat, true));
                            }
                        }
                        break;

                    case nameof(CreateGroupRequest):
                    case nameof(LeaveGroup):
                    case nameof(AddParticipant):
                    case nameof(KickParticipants):
                    case nameof(MakeOrRemoveAsGroupAdminMessage):
                    case nameof(RemoveGroup):
                    case nameof(CustomUserStatus):
                    case nameof(SubscribeToConnection):
                    case nameof(SendFileTrack):
                    case nameof(SendLastSeenRequest):
                    case nameof(SendAppStateMessage):
                    case nameof(SendIsTypingMessage):
                    case nameof(SubscribeToLiveEvent):
                    case nameof(SubscribeToTypingEvent):
                    case nameof(UnsubscribeFromLiveEvent):
                    case nameof(UnsubscribeFromTypingEvent):
                    case nameof(ProfileChanged):
                    case nameof(EditGroupName):
                    case nameof(DeleteMessageForAll):
                        // All of these go to the connection child by Forward, so replies reach the
                        // original requester. Before the connection child exists, they are dropped
                        // with no reply.
                        if (connectionActor == null)
                            break;
                        connectionActor.Forward(obj);
                        break;

                    case nameof(ProfileRemoved):
                        var profileRemoved = obj as ProfileRemoved;
                        // The IsMyDeviceUnset flag picks the target: set goes to the connection
                        // child, unset goes to local storage.
                        if (profileRemoved.IsMyDeviceUnset)
                        {
                            if (connectionActor == null)
                                break;
                            connectionActor.Forward(obj);
                        }
                        else
                        {
                            if (localStorageActor == null)
                                break;
                            localStorageActor.Forward(obj);
                        }
                        break;

                    case nameof(ScheduleForNextShredMessages):
                        // There is no null check here, unlike the neighbouring cases.
                        evaporateActor.Forward(obj);
                        break;

                    // A re-seed of an account that already runs keeps its children.
                    case nameof(SharesGenerated):
                        if (localStorageActor == null)
                            InitializeActors();
                        break;

                    case nameof(NetworkConnected):
                    case nameof(NetworkDisconnected):
                    case nameof(SendDeviceDeleteRequest):
                    case nameof(JingleMessage):
                    case nameof(RemoteNotificationReceived):
                        // These use Tell rather than Forward, so the connection child sees this
                        // actor as the sender.
                        if (connectionActor != null)
                            connectionActor.Tell(obj);
                        break;

                    case nameof(SwitchProtocolMode):
                        if (connectionActor != null)
                            connectionActor.Tell(obj);
                        // A fresh AccountSettings is built here but never used.
                        AccountSettings ac = new AccountSettings(UserID);
                        break;

                    case nameof(Connected):
                        AccountSettings setting = new AccountSettings(UserID);
                        // If any of the voice user id, password or host is missing, the account
                        // info is fetched again from the server.
                        if (string.IsNullOrEmpty(setting.VoiceUserId) || string.IsNullOrEmpty(setting.VoicePassword) || string.IsNullOrEmpty(setting.VoiceIP))
                        {
                            connectionActor.Tell(new FetchAccountInfo(UserID));
                        }
                        Realm friendsRealm = RealmDatabase.GetInstance(UserID);
                        // Friends are fetched only when the local store holds at most one Friend
                        // record, for example right after setup, when it holds 0.
                        if (friendsRealm.All<Friend>().Count() <= 1)
                        {
                            connectionActor.Tell(FetchFriends.Instance);
                        }
                        break;

                    case nameof(CreateConnectionActor):
                        var child = Context.Child("connection");
                        // Context.Child returns Nobody when no child has the name "connection". An
                        // existing child is kept, which avoids Akka's error for a duplicate child
                        // name.
                        if (!Equals(child, ActorRefs.Nobody))
                            break;
                        connectionActor = Context.ActorOf(Props.Create(() => new ConnectionActor(Url, UserID, AccessToken, DeviceId, TenantId)), "connection");
                        break;

                    case nameof(InitializeVoipActor):
                        AccountSettings under = new AccountSettings(UserID);
                        // Unlike InitializeActors, this registers the voice number without
                        // checking for a voice host or audio permission. The port and protocol are
                        // the same: 4569 and IAX2.
                        ActorSystemRefs.VoipCallManagerActor.Tell(new AddVoIPNumber(UserID, new VoIPNumber(under.VoiceIP, under.VoiceUserId, under.VoicePassword, 4569, VoIPProtocol.IAX2)));
                        break;

                    case nameof(FetchDevices):
                        var fetchDevices = obj as FetchDevices;
                        // Only requests for this account's own UserID are answered; any other id
                        // gets no reply.
                        if (fetchDevices.UserId != UserID)
                            break;

                        var devicesFuture = localStorageActor.Ask<List<string>>(new FetchDevices(fetchDevices.UserId));
                        var devices = await devicesFuture;

                        if (devices != null)
                        {
                            _log.Info("Receiver Device Ids Accounts: ");

                            foreach (var d in devices)
                            {
                                _log.Info(d);
                            }

                            // The device list is sent back only when local storage returned one; a
                            // null result sends nothing.
                            Sender.Tell(devices);
                        }
                        break;
                    case nameof(DevicesUpdated):
                        var updatedDevices = obj as DevicesUpdated;

                        if (updatedDevices == null)
                            break;

                        switch (updatedDevices.Type)
                        {
                            case DeviceActionType.Add:
                                // This device is left out, as in the list fetched at start.
                                if (myDevices == null || updatedDevices.DeviceId == this.DeviceId)
                                    break;

                                // The DeviceId declared here is a local that hides the field
                                // inside this switch, which is why the check above uses
                                // this.DeviceId. The Remove section below reuses this same local.
                                var DeviceId = myDevices.Where(x => x == updatedDevices.DeviceId).SingleOrDefault();

                                // An id already in the list is not added again, so Add never
                                // creates duplicates.
                                if (!String.IsNullOrEmpty(DeviceId))
                                    break;

                                myDevices.Add(updatedDevices.DeviceId);

                                break;

                            case DeviceActionType.Remove:
                                DeviceId = myDevices.Where(x => x == updatedDevices.DeviceId).SingleOrDefault();

                                // Removing an id that is not in the list is ignored.
                                if (String.IsNullOrEmpty(DeviceId))
                                    break;

                                myDevices.Remove(updatedDevices.DeviceId);

                                break;
                        }

                        break;

                    case nameof(KillAccountActor):
                        // A PoisonPill waits in line behind messages already in the mailbox, so
                        // those are still handled before the actor stops.
                        Self.Tell(PoisonPill.Instance);
                        break;
                    default:
                        {
                            // Any message type not listed above goes to local storage with the
                            // original sender kept. Before the children exist, such messages are
                            // dropped.
                            if (localStorageActor != null)
                                localStorageActor.Forward(obj);
                        }
                        break;
                }
            });
        }

        protected override void PostStop()
        {
            base.PostStop();
            Serilog.Log.Information("Account Actor PostStop");
        }
    }
}
