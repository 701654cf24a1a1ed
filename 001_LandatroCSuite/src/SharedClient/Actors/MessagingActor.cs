/*
 * Turns chat traffic into storage and network requests. Outgoing device messages are recorded as
 * unsent and passed to the sibling connection actor, incoming messages are saved with a status
 * chosen by who sent them, and seen-marks are passed straight on. For an attachment, the JSON in
 * the message text is read for its cloud name, extension, name, size and thumbnail, and local and
 * remote paths are built from it. A file record, a waiting download entry, a download request and
 * a status update are then all sent to the sibling local storage actor. The actor keeps only the
 * account id it was created for; all other state lives behind the actors it addresses by relative
 * path.
 */
using Akka.Actor;
using System;
using System.IO;
using System.Collections.Generic;
using ESS.ServerClient.Core;
using Realms;
using Serilog;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.Core.Requests;
using TransferHistory = Landatro.CSuite.SharedClient.Models.TransferHistory;
using ImageMessageInfo = Landatro.CSuite.SharedClient.Models.ImageMessageInfo;
using VideoMessageInfo = Landatro.CSuite.SharedClient.Models.VideoMessageInfo;
using AudioMessageInfo = Landatro.CSuite.SharedClient.Models.AudioMessageInfo;
using FileMessageInfo = Landatro.CSuite.SharedClient.Models.FileMessageInfo;
using FileItem = Landatro.CSuite.SharedClient.Models.FileItem;
using FileItemType = Landatro.CSuite.SharedClient.Models.FileItemType;
using RealmObjectExtensions = Landatro.CSuite.SharedClient.Models.RealmObjectExtensions;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Newtonsoft.Json;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// Serves one account. Every outbound request goes by relative path to siblings named
    /// localstorage and connection under the same parent, so this actor must be created beside
    /// them.
    /// </summary>
    public class MessagingActor : ReceiveActor
    {
        /// <summary>
        /// The account this actor serves; it is compared with each incoming sender to tell this
        /// account's own messages from other people's.
        /// </summary>
        string _accountId;
        public MessagingActor(string accountId)
        {
            _accountId = accountId;

            // Registers the handlers in the constructor, as a receive actor needs before its first
            // message arrives.
            Ready();
        }

        private void Ready()
        {
            // Accepts the connection notice and does nothing, so it is not reported as unhandled.
            Receive<Connected>(message => { });

            Receive<SendDeviceMessage>(message =>
            {
                // Records the token for the receiving device as unsent; the connection actor then
                // gets the unchanged request.
                Context.ActorSelection("../localstorage")
                    .Tell(new SaveDeviceMessage(message.ReceiverDeviceId,
                        message.Message.MessageToken, MessageStatus.Unsent));

                Context.ActorSelection("../connection").Tell(message);
            });

            Receive<IncomingMessage>(message =>
            {
                AccountSettings accountSettings = new AccountSettings(_accountId);

                // A message whose sender is this account is stored as sent rather than received,
                // and the connection is sent an acknowledgement for it.
                if (message.FromUserId == _accountId)
                {
                    Context.ActorSelection("../localstorage")
                        .Tell(new SaveMessage(new Message(message.MessageToken, message.FromUserId, message.ToUserId,
                        message.Text, message.MessageType, message.CreatedAt, message.TrackId,
                        (int)message.EvaporateTime, message.IsReplyMsg, message.ReplyMessageToken, message.GroupId, MessageStatus.Sent)));

                    // Acknowledges the sync to the connection actor for the device in
                    // ReceiverDeviceId, with a one-token list.
                    Context.ActorSelection("../connection")
                        .Tell(new MyMessageSyncAck(message.ReceiverDeviceId, new List<string> { message.MessageToken }));

                    Context.ActorSelection("../localstorage")
                        .Tell(new SaveDeviceMessage(message.FromDeviceId,
                            message.MessageToken, MessageStatus.Sent));

                    // The recent-activity entry is keyed by conversation: the peer in ToUserId for
                    // a direct message, otherwise the group id. This branch passes false where the
                    // received branches pass true.
                    if (string.IsNullOrEmpty(message.GroupId))
                    {
                        Context.ActorSelection("../localstorage")
                            .Tell(new SaveRecents(message.ToUserId, "", message.Text, RecentActivityType.Message,
                                message.CreatedAt,
                                false, (MessageType)message.MessageType));
                    }
                    else
                    {
                        Context.ActorSelection("../localstorage")
                           .Tell(new SaveRecents(message.GroupId, "", message.Text, RecentActivityType.Message,
                                message.CreatedAt,
                                false, (MessageType)message.MessageType));

                    }
                }
                else
                {
                    // Received messages are stored, marked per device and entered in recents with
                    // status Received, keyed by sender or by group.
                    if (string.IsNullOrEmpty(message.GroupId))
                    {
                        Context.ActorSelection("../localstorage")
                          .Tell(new SaveMessage(new Message(message.MessageToken, message.FromUserId, message.ToUserId,
                          message.Text, message.MessageType, message.CreatedAt, message.TrackId,
                          (int)message.EvaporateTime, message.IsReplyMsg, message.ReplyMessageToken, message.GroupId, MessageStatus.Received)));

                        Context.ActorSelection("../localstorage")
                           .Tell(new SaveDeviceMessage(message.FromDeviceId,
                                    message.MessageToken, MessageStatus.Received));

                        Context.ActorSelection("../localstorage")
                            .Tell(new SaveRecents(message.FromUserId, "", message.Text, RecentActivityType.Message,
                                        message.CreatedAt,
                                        true, (MessageType)message.MessageType));
                    }
                    else
                    {
                        // For a group message the group id replaces the recipient, so sender b
                        // writing into group g is stored as a message from b to g.
                        Context.ActorSelection("../localstorage")
                          .Tell(new SaveMessage(new Message(message.MessageToken, message.FromUserId, message.GroupId,
                          message.Text, message.MessageType, message.CreatedAt, message.TrackId,
                          (int)message.EvaporateTime, message.IsReplyMsg, message.ReplyMessageToken, message.GroupId, MessageStatus.Received)));

                        Context.ActorSelection("../localstorage")
                            .Tell(new SaveDeviceMessage(message.FromDeviceId,
                                     message.MessageToken, MessageStatus.Received));

                        Context.ActorSelection("../localstorage")
                            .Tell(new SaveRecents(message.GroupId, "", message.Text, RecentActivityType.Message,
                                        message.CreatedAt,
                                        true, (MessageType)message.MessageType));

                    }
                }

                // A message that carries a file (image, video, audio, file) is treated as an
                // attachment. Its Text is then parsed as JSON file info.
                if (message.MessageType.HasFlag(MessageType.Image) || message.MessageType.HasFlag(MessageType.Video) ||
                    message.MessageType.HasFlag(MessageType.Audio) || message.MessageType.HasFlag(MessageType.File))
                {
                    try
                    {
                        // These defaults stay if the masked type matches no label below, leaving
                        // the names null and the size 0. Audio and file kinds never set the
                        // thumbnail.
                        string cloudName = null;
                        string extension = null;
                        string fileName = null;
                        byte[] thumbnail = null;
                        int size = 0;
                        // The kind is read from its media flag alone, so group, broadcast and vapor
                        // kinds take the same branch.
                        switch (message.MessageType & (MessageType.Image | MessageType.Video | MessageType.Audio | MessageType.File))
                        {
                            case MessageType.Image:
                            case MessageType.SecretImage:
                            case MessageType.ImageUploading:
                            case MessageType.ImageUploadingFailed:
                            case MessageType.EncryptedImage:
                            case MessageType.EncryptedSecretImage:
                                var imageInfo = JsonConvert.DeserializeObject<ImageMessageInfo>(message.Text);
                                cloudName = imageInfo.CloudName;
                                extension = imageInfo.Extension;
                                fileName = imageInfo.FileName;
                                thumbnail = imageInfo.Thumbnail;
                                size = imageInfo.Size;
                                break;
                            case MessageType.Video:
                            case MessageType.SecretVideo:
                            case MessageType.VideoUploading:
                            case MessageType.VideoUploadingFailed:
                            case MessageType.EncryptedVideo:
                            case MessageType.EncryptedSecretVideo:
                                var videoInfo = JsonConvert.DeserializeObject<VideoMessageInfo>(message.Text);
                                cloudName = videoInfo.CloudName;
                                extension = videoInfo.Extension;
                                fileName = videoInfo.FileName;
                                thumbnail = videoInfo.Thumbnail;
                                size = videoInfo.Size;
                                break;
                            case MessageType.Audio:
                            case MessageType.SecretAudio:
                            case MessageType.AudioUploading:
                            case MessageType.AudioUploadingFailed:
                            case MessageType.EncryptedAudio:
                            case MessageType.EncryptedSecretAudio:
                                var audioInfo = JsonConvert.DeserializeObject<AudioMessageInfo>(message.Text);
                                cloudName = audioInfo.CloudName;
                                extension = audioInfo.Extension;
                                fileName = audioInfo.FileName;
                                size = audioInfo.Size;

                                break;
                            case MessageType.File:
                            case MessageType.SecretFile:
                            case MessageType.FileUploading:
                            case MessageType.FileUploadingFailed:
                            case MessageType.EncryptedFile:
                            case MessageType.EncryptedSecretFile:
                                var fileInfo = JsonConvert.DeserializeObject<FileMessageInfo>(message.Text);
                                cloudName = fileInfo.CloudName;
                                extension = fileInfo.Extension;
                                fileName = fileInfo.FileName;
                                size = fileInfo.Size;
                                break;
                        }

                        string filePath, relativePath;
                        // Two paths are built. filePath is the local target in the conversation's
                        // folder, and relativePath is the remote location under the sender's
                        // OutBox. For example, account a sending cloud name c1 to b gives
                        // a/b/OutBox/c1.
                        if (message.FromUserId == _accountId)
                        {
                            if (string.IsNullOrEmpty(message.GroupId))
                            {
                                // LocalFileName keeps only the leaf of cloudName plus extension,
                                // so directory parts in the JSON values are dropped before the
                                // name is joined to the folder.
                                filePath = SharedUtils.LocalFileDirectory(message.ToUserId, LocalFileName(cloudName + extension), _accountId);
                                relativePath = _accountId + "/" + message.ToUserId + "/" + "OutBox" + "/" + cloudName;

                            }
                            else
                            {
                                filePath = SharedUtils.LocalFileDirectory(message.GroupId, LocalFileName(cloudName + extension), _accountId);
                                relativePath = _accountId + "/" + message.GroupId + "/" + "OutBox" + "/" + cloudName;
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(message.GroupId))
                            {
                                // Files from the support sender use the cloud name alone as the
                                // remote path, and the display file name rather than the cloud
                                // name for the local file.
                                if (message.FromUserId == "landatrosupport")
                                {
                                    relativePath = cloudName;
                                    filePath = SharedUtils.LocalFileDirectory(message.FromUserId, LocalFileName(fileName + extension), _accountId);
                                }
                                else
                                {
                                    // A peer's file sits in that peer's outbox for this account,
                                    // so sender b to account a with cloud name c1 gives
                                    // b/a/OutBox/c1.
                                    relativePath = message.FromUserId + "/" + _accountId + "/" + "OutBox" + "/" + cloudName;
                                    filePath = SharedUtils.LocalFileDirectory(message.FromUserId, LocalFileName(cloudName + extension), _accountId);
                                }
                            }
                            else
                            {
                                filePath = SharedUtils.LocalFileDirectory(message.GroupId, LocalFileName(cloudName + extension), _accountId);
                                // In a group the remote file sits in the sender's outbox under the
                                // group id, e.g. b/g/OutBox/c1.
                                relativePath = message.FromUserId + "/" + message.GroupId + "/" + "OutBox" + "/" + cloudName;
                            }
                        }

                        FileItem file = new FileItem();
                        // A fresh GUID links this file record to the transfer history entry below
                        // through fileId.
                        var fileId = Guid.NewGuid().ToString();
                        file.FileId = fileId;
                        file.RelativePath = relativePath;
                        // Only the leaf name of the local path is kept on the record; the folder
                        // is not stored here.
                        file.FilePath = Path.GetFileName(filePath);
                        file.MessageToken = message.MessageToken;
                        file.Type = FileItemType.Chat;
                        file.Name = fileName;
                        file.Extension = extension;
                        file.Thumbnail = thumbnail;
                        file.MessageType = message.MessageType;
                        file.IsDirectory = false;
                        // The record starts out as downloading, before any transfer has begun.
                        file.Status = FileStatus.Downloading;

                        // Parent names the chat-files folder of the conversation, e.g.
                        // /a/chatfiles/b for account a and peer b. Path.Combine joins the last
                        // part with the platform's separator.
                        if (message.FromUserId == _accountId)
                        {
                            if (string.IsNullOrEmpty(message.GroupId))
                            {
                                if (message.FromUserId == "landatrosupport")
                                    file.Parent = Path.Combine("/" + _accountId + "/chatfiles", message.ToUserId);
                                else
                                    file.Parent = Path.Combine("/" + _accountId + "/chatfiles", message.ToUserId);
                            }
                            else
                            {
                                file.Parent = Path.Combine("/" + _accountId + "/chatfiles", message.GroupId);
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(message.GroupId))
                                file.Parent = Path.Combine("/" + _accountId + "/chatfiles", message.FromUserId);
                            else
                                file.Parent = Path.Combine("/" + _accountId + "/chatfiles", message.GroupId);
                        }

                        file.FileSize = size;
                        // CreatedTime uses the local clock, while the status update below is
                        // stamped in UTC.
                        file.CreatedTime = DateTime.Now;
                        file.FileTrackId = message.TrackId;

                        RealmObjectExtensions.Clone(file);
                        //Save Transfer History

                        var transferHistory = new TransferHistory();
                        // The queued entry is a download waiting at 0 bytes with priority 1. It is
                        // sent under ActorSystemRefs.ActiveAccount rather than this actor's own
                        // account id.
                        transferHistory.FileId = fileId;
                        transferHistory.IsDownload = true;
                        transferHistory.Status = TransferStatus.Waiting;
                        transferHistory.CurrentSize = 0;
                        transferHistory.Priority = 1;

                        Context.ActorSelection("../localstorage").Tell(new AddTransferItem(ActorSystemRefs.ActiveAccount, transferHistory));
                        //Download Incomming File
                        if (message.FromUserId == "landatrosupport")
                            Context.ActorSelection("../localstorage")
                                .Tell(new DownloadIncommingFile(_accountId, file, relativePath,
                                    filePath, size, false));
                        else
                            Context.ActorSelection("../localstorage")
                                .Tell(new DownloadIncommingFile(_accountId, file, relativePath,
                                    filePath, size, true));

                        // Marks the message as downloading its file, stamped with the current UTC
                        // time.
                        Context.ActorSelection("../localstorage")
                            .Tell(new UpdateMessageStatus(message.MessageToken, MessageStatus.FileDownloading,
                                DateTimeOffset.UtcNow));
                    }
                    catch (Exception)
                    {

                    }
                }
            });

            // Seen-marks need no local handling and go straight to the connection actor.
            Receive<MarkMessageAsSeen>(message =>
            {
                Context.ActorSelection("../connection").Tell(message);
            });
        }

        /// <summary>
        /// Reduces a name to its last path segment and refuses . and .., so ../../x.jpg becomes
        /// x.jpg. The exception ends attachment handling for the message inside the try in the
        /// handler.
        /// </summary>
        private static string LocalFileName(string name)
        {
            var leaf = Path.GetFileName(name);
            if (leaf == "." || leaf == "..")
                throw new InvalidDataException("Invalid attachment file name.");
            return leaf;
        }
    }
}
