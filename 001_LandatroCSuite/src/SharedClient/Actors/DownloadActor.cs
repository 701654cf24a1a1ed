/*
 * Downloads files for one account from either Azure Blob Storage or a MinIO-compatible S3 endpoint
 * and reports the outcome to other actors. Storage details come from the account's SAS token,
 * which is parsed at construction and again whenever a download finds the connection string empty.
 * Each DownloadFile message starts an asynchronous download that, for Azure, sends
 * TransferProgress percentages while it runs. When decryption is requested, the file is first
 * written to a temporary file and then decrypted into place. Every download ends by updating the
 * Realm transfer history and telling the account manager the file and message status.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.Dispatch;
using Amazon;
using Amazon.S3;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage.DataMovement;
using Landatro.CSuite.SharedClient.Services;
using Serilog;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class DownloadActor : ReceiveActor
    {
        /// <summary>
        /// These storage settings are shared by every download this actor runs and are all set by
        /// UpdateStorageDetails. accessKey and secretKey stay empty unless the token carries more
        /// than two parts.
        /// </summary>
        private string storageType = string.Empty;
        private string connectionstring = string.Empty;
        string accessKey = string.Empty;
        string secretKey = string.Empty;
        private string _accountId;
        private FileStorageType fileStorageType;
        private string callBackID;

        /// <summary>
        /// Storage details are loaded before Ready registers the handler, so the first message
        /// already has a connection string when the token holds one.
        /// </summary>
        public DownloadActor(string accountId)
        {
            _accountId = accountId;
            AccountSettings accountSettings = new AccountSettings(_accountId);
            UpdateStorageDetails();
            Ready();
        }

        private void UpdateStorageDetails()
        {
            AccountSettings accountSettings = new AccountSettings(_accountId);
            string combinedToken = accountSettings.SasToken;
            if (!string.IsNullOrEmpty(combinedToken) && combinedToken.StartsWith("Storage"))
            {
                string[] tokenData = combinedToken.Split(',');
                int index = tokenData[0].IndexOf(":");
                storageType = tokenData[0].Substring(index + 1);

                int indexurl = tokenData[1].IndexOf(":");
                connectionstring = tokenData[1].Substring(indexurl + 1);

                // The comparison is exact and case-sensitive, so "minio" or any other type falls
                // through to Azure.
                if (storageType.Equals("Minio"))
                {
                    this.fileStorageType = FileStorageType.Minio;
                }
                else
                {
                    this.fileStorageType = FileStorageType.Azure;
                }

                if (tokenData.Length > 2)
                {
                    int indexApiKey = tokenData[2].IndexOf(":");
                    accessKey = tokenData[2].Substring(indexApiKey + 1);

                    int indexAppID = tokenData[3].IndexOf(":");
                    secretKey = tokenData[3].Substring(indexAppID + 1);
                }

            }
            else
            {
                // Any other token, including an empty one, is used unchanged as the Azure
                // container address, which GetCloudBlobAsync turns into a Uri.
                this.fileStorageType = FileStorageType.Azure;
                connectionstring = combinedToken;
            }

        }

        private void Ready()
        {
            SetNumberOfParallelOperations();

            // The handler does not await DownloadFile, so the actor takes its next message while a
            // transfer is still running and several downloads can overlap.
            Receive<DownloadFile>(message =>
            {
                try
                {
                    // Stored in a field for reference only; the progress handler and the transfer
                    // history updates use the callId argument, so a later message does not affect
                    // an earlier download that may still be running.
                    callBackID = message.callBackID;
                    // The message's sourceFilePath is passed as the local file to write, and its
                    // destinationFilePath as the blob or object name to fetch.
                    DownloadFile(message.callBackID, message.sourceFilePath, message.destinationFilePath, message.Size, message.Type, message.Decrypt);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            });
        }

        /// <summary>
        /// Builds the Azure transfer context. Its progress handler reports the bytes transferred so
        /// far, as a percentage of totalFileSize, to the account manager under callbackId.
        /// </summary>
        public SingleTransferContext GetSingleTransferContext(TransferCheckpoint checkpoint, long totalFileSize, string callbackId)
        {
            var context = new SingleTransferContext(checkpoint);
            context.ProgressHandler = new Progress<Microsoft.Azure.Storage.DataMovement.TransferStatus>(progress =>
            {
                // For example, 512 of 2048 bytes gives 25. The divisor is a double, so a size of 0
                // yields Infinity or NaN rather than an exception.
                var tranferredSize = (progress.BytesTransferred / ((double)totalFileSize)) * 100;
                ActorSystemRefs.AccountManager.Tell(new TransferProgress(_accountId, callbackId, tranferredSize));
                Console.ResetColor();
            });
            return context;
        }

        private async Task DownloadFile(string callId,string destinationFileName, string sourceBlobName, int size, FileItemType type, bool decrypt)
        {
            // Settings are reloaded only when the connection string is empty, so a token saved
            // after the actor started is picked up on the next download.
            if (string.IsNullOrEmpty(connectionstring))
            {
                UpdateStorageDetails();
            }
            var directory = Path.GetDirectoryName(destinationFileName);
            var fileName = Path.GetFileName(destinationFileName);

            // With decryption, the download lands beside the target with an Encpt_ prefix:
            // /d/a.jpg is fetched into /d/Encpt_a.jpg and later decrypted into /d/a.jpg. Without
            // decryption, the download goes straight to the target path.
            var encyrptFileName = System.IO.Path.Combine(directory, "Encpt_" + fileName);

            if (decrypt == false)
            {
                encyrptFileName = destinationFileName;
            }

            DownloadOptions options = new DownloadOptions
            {
                DisableContentMD5Validation = true
            };

            try
            {
                Realms.Realm realmInstance = RealmDatabase.GetInstance(ActorSystemRefs.ActiveAccount);
                var fileItem = RealmDatabase.GetFileItemFromFileId(_accountId, callId);
                if (fileStorageType == FileStorageType.Azure)
                {
                    // The container comes from the connection string URI, so no container name is
                    // passed. A null blob means no connection string was available.
                    CloudBlob blob = GetCloudBlobAsync("", sourceBlobName, BlobType.BlockBlob);
                    if (blob == null)
                    {
                        RealmDatabase.ChangeTransferHistoryStatus(_accountId, callId, CSuite.Core.TransferStatus.Failed);
                        if (fileItem.MessageToken != null)
                        {
                            ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(fileItem.MessageToken, MessageStatus.FileDownloadFailed, DateTimeOffset.UtcNow));
                        }
                        ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callId, CSuite.Core.FileStatus.Failed));
                    }
                    TransferCheckpoint transferCheckpoint = null;
                    SingleTransferContext context = GetSingleTransferContext(transferCheckpoint, size, callId);

                    var tokenSource = new CancellationTokenSource();
                    await TransferManager.DownloadAsync(blob, encyrptFileName, null, context, tokenSource.Token);

                    Console.WriteLine("\nTransfer started...\nPress 'c' to temporarily cancel your transfer...\n");
                    context.ShouldOverwriteCallbackAsync = (source, destination) => Task.FromResult(true);

                    context = null;
                }
                else if (fileStorageType == FileStorageType.Minio)
                {
                    // MinIO is reached through the S3 client with path-style addressing against
                    // the configured URL. The region is fixed, and objects are read from the
                    // bucket named storage.
                    AmazonS3Config s3Config = new AmazonS3Config
                    {
                        RegionEndpoint = RegionEndpoint.USEast1,
                        ServiceURL = connectionstring,
                        ForcePathStyle = true
                    };
                    var s3Client = new AmazonS3Client(accessKey, secretKey, s3Config);
                    var objectRequest = await s3Client.GetObjectAsync("storage", sourceBlobName);
                    // FileMode.Create truncates an existing file of the same name before the
                    // object is copied in.
                    using (var fileStream = new FileStream(encyrptFileName, FileMode.Create))
                    {
                        objectRequest.ResponseStream.CopyTo(fileStream);
                        fileStream.Close();
                    }
                }

                // History is marked complete as soon as the bytes are on disk, before decryption;
                // a decryption result other than 1 overwrites it with Failed.
                RealmDatabase.ChangeTransferHistoryStatus(_accountId, callId, CSuite.Core.TransferStatus.Complete);

                if (decrypt)
                {
                    // Only a return value of 1 counts as success. The temporary encrypted file is
                    // deleted before that result is checked.
                    var success = ActorSystemRefs.EncryptionService.DecryptFile(encyrptFileName, destinationFileName);
                    System.IO.File.Delete(encyrptFileName);

                    if (success == 1)
                    {
                        if (type == FileItemType.Chat)
                        {
                            FileItem gFileitem = RealmDatabase.GetFileItemFromFileId(_accountId, callId);
                            if (gFileitem.MessageType.HasFlag(MessageType.Image))
                            {
                                RealmDatabase.UpdateThumbNailForImageFiles(_accountId, gFileitem.MessageToken, destinationFileName);
                            }
                            ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callId, CSuite.Core.FileStatus.Complete));
                            if (gFileitem != null)
                            {
                                if (gFileitem.MessageToken != null)
                                {
                                    ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(gFileitem.MessageToken, MessageStatus.FileDownloaded, DateTimeOffset.Now));
                                }
                            }
                        }
                        // For a profile picture, a thumbnail is written under the active account's
                        // profile thumbnail folder with the same file name. The profile update is
                        // keyed by the file name without its extension, so 42.jpg becomes 42.
                        if (type == FileItemType.Profile)
                        {
                            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

                            byte[] result = (byte[])ActorSystemRefs.LocalStorage.GenerateThumbNail(destinationFileName);
                            System.IO.File.WriteAllBytes(System.IO.Path.Combine(accountSettings.ProfileThumbNailBasePath, System.IO.Path.GetFileName(destinationFileName)), result);
                            ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callId, CSuite.Core.FileStatus.Complete));
                            ActorSystemRefs.AccountManager.Tell(new UpdateProfileStatus(System.IO.Path.GetFileNameWithoutExtension(destinationFileName), FriendType.Self, true));
                        }
                    }
                    else
                    {
                        RealmDatabase.ChangeTransferHistoryStatus(_accountId, callId, CSuite.Core.TransferStatus.Failed);
                        if (fileItem.MessageToken != null)
                        {
                            ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(fileItem.MessageToken, MessageStatus.FileDownloadFailed, DateTimeOffset.UtcNow));
                        }
                        ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callId, CSuite.Core.FileStatus.Failed));
                    }
                }
                else
                {
                    // Unencrypted downloads only report the message as downloaded, and only when
                    // both the file item and its message are found in Realm.
                    FileItem gFileitem = RealmDatabase.GetFileItemFromFileId(_accountId, callId);
                    if (gFileitem != null)
                    {
                        if (gFileitem.MessageToken != null)
                        {
                            var message = RealmDatabase.GetMessage(_accountId, gFileitem.MessageToken);
                            if (message != null)
                            {
                                ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(gFileitem.MessageToken, MessageStatus.FileDownloaded, DateTimeOffset.Now));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the transfer, the S3 call, decryption or the status updates
                // is handled here: history is set to Failed, the message to FileDownloadFailed
                // when there is one, and the file to Failed.
                FileItem gFileitem = RealmDatabase.GetFileItemFromFileId(_accountId, callId);
                RealmDatabase.ChangeTransferHistoryStatus(_accountId, callId, CSuite.Core.TransferStatus.Failed);
                if (gFileitem.MessageToken != null)
                {
                    ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(gFileitem.MessageToken, MessageStatus.FileDownloadFailed, DateTimeOffset.UtcNow));
                }
                ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callId, CSuite.Core.FileStatus.Failed));
            }
        }

        /// <summary>
        /// Returns a block blob reference in the container addressed by the connection string, or
        /// logs and returns null when no connection string is set.
        /// </summary>
        public CloudBlockBlob GetCloudBlobAsync(string containerName, string blobName, BlobType blobType)
        {
            if (string.IsNullOrEmpty(connectionstring))
            {
                Log.Information("SasToken Empty");
                return null;
            }
            // The connection string must parse as an absolute URI; otherwise the Uri constructor
            // throws, and DownloadFile's catch turns that into a failed download.
            CloudBlobContainer container = new CloudBlobContainer(new Uri(connectionstring));
            CloudBlockBlob blob;
            switch (blobType)
            {
                case BlobType.BlockBlob:
                    blob = container.GetBlockBlobReference(blobName);
                    break;
                case BlobType.PageBlob:
                    blob = container.GetBlockBlobReference(blobName);
                    break;
                case BlobType.AppendBlob:
                    blob = container.GetBlockBlobReference(blobName);
                    break;
                case BlobType.Unspecified:
                default:
                    throw new ArgumentException(string.Format("Invalid blob type {0}", blobType.ToString()), "blobType");
            }
            return blob;
        }

        /// <summary>
        /// TransferManager.Configurations is process-wide, so this caps concurrent operations at 5
        /// for every transfer in the process, not just this actor's.
        /// </summary>
        public static void SetNumberOfParallelOperations()
        {
            TransferManager.Configurations.ParallelOperations = 5;
        }
    }
}
