/*
 * Coordinates file transfers for one account. It starts uninitialized and accepts only storage
 * credentials; that message makes it create pooled upload and download routers, switch to the
 * ready behavior and requeue every file recorded as failed. In the ready state, download, pause
 * and resume messages go straight to the routers, while uploads are first encrypted into a sibling
 * file. Status changes go to the account manager in ActorSystemRefs, and transfer history is
 * updated through RealmDatabase.
 */
using Akka.Actor;
using Akka.Routing;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using System;
using System.Collections.Generic;
using System.IO;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class CloudStorageActor : ReceiveActor
    {
        /// <summary>
        /// These routers stay null until FileStorageCredentials arrives, and both the ready
        /// handlers and TransferFailedFiles send to them.
        /// </summary>
        public IActorRef downloadActor;
        public IActorRef uploadActor;
        private string _accountId;
        public CloudStorageActor(string accountId)
        {
            _accountId = accountId;
            // Until credentials arrive, any other message, including an upload or a download, is
            // unhandled.
            UninitializedState();
        }

        private void UninitializedState()
        {
            Receive<FileStorageCredentials>(message =>
            {
                // Ten UploadActor routees picked by consistent hashing, so messages with the same
                // hash key reach the same routee; pause and resume are routed this way too.
                uploadActor = Context.ActorOf(Props.Create(() => new UploadActor(_accountId)).WithRouter(new ConsistentHashingPool(10)));

                // Ten DownloadActor routees; each download goes to the routee with the fewest
                // queued messages.
                downloadActor = Context.ActorOf(Props.Create(() => new DownloadActor(_accountId)).WithRouter(new SmallestMailboxPool(10)));
                // Become replaces the handlers, so a second credentials message is unhandled and
                // the routers are created only once; they already exist before TransferFailedFiles
                // sends to them.
                Become(Ready);
                TransferFailedFiles();
            });
        }

        private void Ready()
        {
            Receive<UploadFile>(message =>
            {
                UploadFile(message);
            });

            Receive<DownloadFile>(message =>
            {
                downloadActor.Tell(message);
            });

            Receive<PauseFile>(message =>
            {
                uploadActor.Tell(message);
            });

            Receive<ResumeFile>(message =>
            {
                uploadActor.Tell(message);
            });
        }

        /// <summary>
        /// Encrypts the source into a sibling file prefixed Encpt_, so /data/a/photo.jpg becomes
        /// /data/a/Encpt_photo.jpg, then forwards the message with its path replaced. A status of 1
        /// counts as success; any other status marks the chat message, the transfer history and the
        /// file as failed, all keyed by CallBackID. When no encryption service is set, neither
        /// branch runs and nothing reaches the upload router.
        /// </summary>
        public void UploadFile(UploadFile message)
        {
            var sourcedir = Path.GetDirectoryName(message.SourceFilePath);
            var sourceFileName = Path.GetFileName(message.SourceFilePath);
            var encryptedFilePath = Path.Combine(sourcedir, "Encpt_" + sourceFileName);
            if (ActorSystemRefs.EncryptionService != null)
            {
                var status = ActorSystemRefs.EncryptionService.EncryptFile(message.SourceFilePath, encryptedFilePath);
                if (status == 1)
                {
                    message.SourceFilePath = encryptedFilePath;
                    uploadActor.Tell(message);
                }
                else
                {
                    //change message status to file_failed and update filestatus.
                    var fileItem = RealmDatabase.GetFileItemFromFileId(_accountId, message.CallBackID);
                    ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(fileItem.MessageToken, MessageStatus.FileUploadFailed, DateTimeOffset.UtcNow));
                    RealmDatabase.ChangeTransferHistoryStatus(_accountId, message.CallBackID, TransferStatus.Failed);
                    ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(message.CallBackID, FileStatus.Failed));
                }
            }
        }

        public void TransferFailedFiles()
        {
            var settings = new AppSettings();
            var accountSettings = new AccountSettings(_accountId);
            List<FileItem> failedFiles = RealmDatabase.GetFailedFiles(_accountId);
            foreach (FileItem file in failedFiles)
            {
                if (file.Type == FileItemType.Profile)
                {
                    // all images locatin are same location for account.
                    var destPath = Path.Combine(accountSettings.ProfileBasePath, Path.GetFileName(file.Parent));
                    // Profile images are downloaded again into the account's profile folder under
                    // the file name of Parent, with the size given as 0.
                    downloadActor.Tell(new DownloadFile(file.FileId, file.RelativePath, destPath, 0, FileItemType.Profile));
                }
                else
                {
                    var message = RealmDatabase.GetMessage(_accountId, file.MessageToken);
                    if (message != null)
                    {
                        // A file attached to a message this account sent is uploaded again; a file
                        // from any other sender is downloaded again.
                        if (message.Sender == _accountId) // upload file.
                        {
                            // TrimStart is needed because Path.Combine drops the earlier parts
                            // when a later one is rooted: Combine("/store", "/chats") gives
                            // "/chats", but with the slash trimmed it gives "/store/chats".
                            var destdirpath = Path.Combine(settings.InternalStorageBasePath, file.Parent.TrimStart('/'));
                            var sourceFilePath = Path.Combine(destdirpath, file.FilePath);
                            ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(file.MessageToken, MessageStatus.FileUploading, DateTimeOffset.UtcNow));
                            ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(file.FileId, FileStatus.Uploading));
                            RealmDatabase.ChangeTransferHistoryStatus(_accountId, file.FileId, TransferStatus.InProgress); // set it to progress. it will change to failed again when exception.
                            // UploadFile is called directly instead of being sent to Self, so the
                            // encryption runs inside this loop.
                            UploadFile(new UploadFile(file.FileId, sourceFilePath, file.RelativePath, FileItemType.Chat));
                        }
                        else  // download file.
                        {
                            // Parent is joined by string concatenation, which keeps its leading
                            // slash, and the result includes the file name: "/store" + "/chats"
                            // with Name "a.jpg" gives "/store/chats/a.jpg".
                            var destdirpath = Path.Combine(settings.InternalStorageBasePath + file.Parent, file.Name);
                            ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(file.MessageToken, MessageStatus.FileDownloading, DateTimeOffset.UtcNow));
                            ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(file.FileId, FileStatus.Downloading));
                            // The two branches differ only in the extra false argument given for
                            // files from the "landatrosupport" sender.
                            if (message.Sender != "landatrosupport")
                            {
                                downloadActor.Tell(new DownloadFile(file.FileId, file.RelativePath, destdirpath, Convert.ToInt32(file.FileSize), FileItemType.Chat));
                            }
                            else
                            {
                                downloadActor.Tell(new DownloadFile(file.FileId, file.RelativePath, destdirpath, Convert.ToInt32(file.FileSize), FileItemType.Chat, false));
                            }
                        }
                    }
                    else
                    {
                        //Meaning this is Cloud file upload
                        var sourceBaseStoragePath = Path.Combine(settings.InternalStorageBasePath, file.Parent.TrimStart('/'));
                        var sourceFilePath = Path.Combine(sourceBaseStoragePath, file.FilePath);
                        ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(file.FileId, FileStatus.Uploading));
                        RealmDatabase.ChangeTransferHistoryStatus(_accountId, file.FileId, TransferStatus.InProgress); // set it to progress. it will change to failed again when exception.
                        //DONT SEND THE FULL PATH IT WRONG USE RELATIVE PATH 
                        var relPath = file.RelativePath;
                        // Cloud uploads also go through UploadFile, so they are encrypted first,
                        // just like chat uploads.
                        UploadFile(new UploadFile(file.FileId, sourceFilePath, relPath, FileItemType.Cloud));
                    }
                }
            }
        }
    }
}
