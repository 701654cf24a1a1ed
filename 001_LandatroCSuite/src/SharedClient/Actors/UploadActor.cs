/*
 * Uploads local files for one account, either to a Minio bucket through the S3 client or to an
 * Azure blob container through the Data Movement transfer manager, and reports each outcome to the
 * account manager actor and the Realm transfer history. The constructor reads the storage settings
 * once. The actor then handles three messages: UploadFile starts an upload, PauseFile cancels the
 * running Azure transfer, and ResumeFile restarts it from the last checkpoint. The source path,
 * destination path, callback id, file type, cancellation source, transfer context and checkpoint
 * are kept in fields so that a later ResumeFile can repeat the paused upload.
 */
using System;
using System.Threading.Tasks;
using Akka;
using Akka.Actor;
using Amazon.S3;
using Amazon.S3.Model;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Microsoft.Azure.Storage.Blob;
using Microsoft.Azure.Storage.DataMovement;
using Newtonsoft.Json;
using Refit;
using Serilog;
using Stream = System.IO.Stream;
using File = System.IO.File;
using StringBuilder = System.Text.StringBuilder;
using TransferStatus = Landatro.CSuite.Core.TransferStatus;
using System.Diagnostics;
using System.Threading;
using System.IO;
using Microsoft.Azure.Storage;
using Landatro.CSuite.SharedClient.Actors;
using System.Linq.Expressions;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class UploadActor : ReceiveActor
    {
        /// <summary>
        /// Created anew for each Azure upload and cancelled by PauseFile. Minio uploads never set
        /// it, so pausing affects only Azure transfers.
        /// </summary>
        CancellationTokenSource cancellationSource;

        /// <summary>
        /// Filled by UpdateStorageDetails. The connection string is the Minio service URL or the
        /// Azure container URI, and the keys are used only for Minio.
        /// </summary>
        string storageType = string.Empty;
        string sourcePath;
        string destinationPath;
        string connectionstring = string.Empty;
        string accessKey = string.Empty;
        string secretKey = string.Empty;
        string callBackID;
        long fileLength;
        bool isresume = true;
        FileItemType fileType;

        CloudBlockBlob cloudblob;
        CloudBlobContainer container;
        private string _accountId;
        private FileStorageType fileStorageType;
        /// <summary>
        /// Null for a fresh upload. ResumeFile sets it from the paused context so that the next
        /// context continues from that point, then clears it again.
        /// </summary>
        TransferCheckpoint checkpoint;
        SingleTransferContext context;
        /// <summary>
        /// Storage details are resolved before Ready registers the handlers, so the first
        /// UploadFile already has a connection string unless the account has no token.
        /// </summary>
        public UploadActor(string accountId)
        {
            _accountId = accountId;
            SetNumberOfParallelOperations();
            UpdateStorageDetails();
            Ready();
        }
        /// <summary>
        /// Parses the account's token. A value that starts with "Storage" is a comma list whose
        /// fields each keep only the text after their first colon: field one is the storage type,
        /// field two the connection string, and fields three and four the access and secret keys.
        /// For example, "S:Minio,C:x:y" gives type "Minio" and connection "x:y". Any other token is
        /// used whole as an Azure container connection string.
        /// </summary>
        private void UpdateStorageDetails()
        {
            var accountSettings = new AccountSettings(_accountId);
            var sasToken = accountSettings.SasToken;
            if (!string.IsNullOrEmpty(sasToken) && sasToken.StartsWith("Storage"))
            {
                string[] retList = sasToken.Split(',');
                int iIndexOfColon = retList[0].IndexOf(":");
                storageType = retList[0].Substring(iIndexOfColon + 1);
                int iIndexOfColon1 = retList[1].IndexOf(":");
                connectionstring = retList[1].Substring(iIndexOfColon1 + 1);
                // Only the exact, case-sensitive text "Minio" selects Minio. Every other type
                // value falls back to Azure.
                if (storageType.Equals("Minio"))
                {
                    fileStorageType = FileStorageType.Minio;
                }
                else
                {
                    fileStorageType = FileStorageType.Azure;
                }
                if (retList.Length > 2)
                {
                    int iIndexOfColon2 = retList[2].IndexOf(":");
                    accessKey = retList[2].Substring(iIndexOfColon2 + 1);
                    int iIndexOfColon3 = retList[3].IndexOf(":");
                    secretKey = retList[3].Substring(iIndexOfColon3 + 1);
                }
            }
            else
            {
                fileStorageType = FileStorageType.Azure;
                connectionstring = sasToken;
            }
        }
        void Ready()
        {
            SetNumberOfParallelOperations();
            // The message fields are stored before the upload is awaited, because ResumeFile later
            // reads them back to restart the same transfer.
            Receive<UploadFile>(async message =>
            {
                try
                {
                    sourcePath = message.SourceFilePath;
                    destinationPath = message.DestinationFilePath;
                    callBackID = message.CallBackID;
                    fileType = message.Type;
                    await UploadFileWithPauseAndResume(message.CallBackID, message.SourceFilePath, message.DestinationFilePath, message.Type);
                }
                catch (Exception ex)
                {
                }
            });
            Receive<ResumeFile>(message =>
            {
                try
                {
                    ResumeFile();
                }
                catch (Exception ex)
                {

                }
            });
            Receive<PauseFile>(message =>
            {
                try
                {
                    // Cancelling this token stops the in-flight Azure transfer. Its context keeps
                    // the LastCheckpoint that ResumeFile picks up.
                    cancellationSource.Cancel();
                }
                catch (Exception ex)
                {
                }
            });
        }
        public async Task UploadFileWithPauseAndResume(string callbackid, string localpath, string destinationPath,FileItemType type)
        {

            // Retries the settings lookup when the constructor found no connection string, for
            // instance if the token was stored after the actor was created.
            if (string.IsNullOrEmpty(connectionstring))
                UpdateStorageDetails();
            RealmDatabase.ChangeTransferHistoryStatus(_accountId, callbackid, TransferStatus.Started);
            String fileName = Path.GetFileName(localpath);
            String destinationFile = destinationPath;
            try
            {
                // Records the size that the progress handler uses as the denominator. A missing
                // file throws here and falls into the failure branch below.
                fileLength = new System.IO.FileInfo(localpath).Length;
                if (fileStorageType == FileStorageType.Minio)
                {
                    // Minio is reached through the S3 API with path-style addressing. The region
                    // is fixed because the S3 client needs one even when a custom service URL is
                    // given.
                    var config = new AmazonS3Config()
                    {
                        RegionEndpoint = Amazon.RegionEndpoint.USEast1,
                        ServiceURL = connectionstring, // domain and port (default minio port is 9000)
                        ForcePathStyle = true
                    };
                    var client = new AmazonS3Client(accessKey, secretKey, config);
                    // Every Minio object goes into the "storage" bucket, with the destination path
                    // used as the object key.
                    var request = new PutObjectRequest
                    {
                        BucketName = "storage",
                        FilePath = localpath,
                        Key = destinationPath
                        
                    };
                    await client.PutObjectAsync(request);
                }
                else
                {
                    cloudblob = GetCloudBlobAsync("", destinationFile, BlobType.BlockBlob);
                    // The context is built from the checkpoint field, which is null on a first
                    // upload and holds the paused position on a resume.
                    context = GetSingleTransferContext(checkpoint, fileLength, callbackid);
                    // Always overwrites an existing blob at the destination, so a repeated upload
                    // replaces the earlier copy.
                    context.ShouldOverwriteCallbackAsync = (source, destination) => Task.FromResult(true);

                    cancellationSource = new CancellationTokenSource();
                    Stopwatch sw = Stopwatch.StartNew();
                    // GetCloudBlobAsync returns null when there is no connection string. This case
                    // is reported as a failed message, a failed transfer history entry and a
                    // failed file status.
                    if (cloudblob == null)
                    {
                        var fileItem = RealmDatabase.GetFileItemFromFileId(_accountId, callbackid);
                        ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(fileItem.MessageToken, MessageStatus.FileUploadFailed, DateTimeOffset.UtcNow));
                        RealmDatabase.ChangeTransferHistoryStatus(_accountId, callbackid, TransferStatus.Failed);
                        ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callbackid, FileStatus.Failed));

                    }

                    //Transfer task
                    await TransferManager.UploadAsync(localpath, cloudblob, null, context, cancellationSource.Token);



                }
                // The local file is deleted only after the upload call returns without throwing. A
                // failed or cancelled upload leaves it in place for a resume.
                if (File.Exists(localpath))
                {
                    File.Delete(localpath);
                }
                switch (type)
                {
                    case FileItemType.Chat:
                        ActorSystemRefs.AccountManager.Tell(new FileTransferCompleted(callbackid));
                        RealmDatabase.ChangeTransferHistoryStatus(_accountId, callbackid, TransferStatus.Completed);
                        ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callbackid, FileStatus.Completed));
                        break;
                    case FileItemType.Profile:
                        // The profile owner is taken from the file name. For example,
                        // "Encpt_abc.jpg" gives "abc", which means Self when the account id is
                        // "abc" and Friend otherwise.
                        var message = Path.GetFileNameWithoutExtension(localpath).Replace("Encpt_", "");
                        if (message == _accountId)
                        {
                            ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callbackid, FileStatus.Completed));
                            ActorSystemRefs.AccountManager.Tell(new ProfileChanged(message, FriendType.Self, true));
                            RealmDatabase.ChangeTransferHistoryStatus(_accountId, callbackid, TransferStatus.Completed);
                        }
                        else
                        {
                            ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callbackid, FileStatus.Completed));
                            ActorSystemRefs.AccountManager.Tell(new ProfileChanged(message, FriendType.Friend, true));
                            RealmDatabase.ChangeTransferHistoryStatus(_accountId, callbackid, TransferStatus.Completed);
                        }
                        break;
                    // Types other than Chat and Profile only get a completed file status. Their
                    // transfer history is left at Started.
                    default:
                        ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callbackid, FileStatus.Completed));
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any exception from reading the file, the S3 call or the transfer ends here, and
                // the item is marked failed in three places: the message status, the history and
                // the file status.
                var fileItem = RealmDatabase.GetFileItemFromFileId(_accountId, callbackid);
                ActorSystemRefs.AccountManager.Tell(new UpdateMessageStatus(fileItem.MessageToken, MessageStatus.FileUploadFailed, DateTimeOffset.UtcNow));
                RealmDatabase.ChangeTransferHistoryStatus(_accountId, callbackid, TransferStatus.Failed);
                ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(callbackid, FileStatus.Failed));
            }
            finally
            {

            }

        }
        /// <summary>
        /// Acts only after a pause has cancelled the token. The 5-second sleep blocks the calling
        /// thread before the retry starts.
        /// </summary>
        public async void ResumeFile()
        {
            if (cancellationSource.IsCancellationRequested)
            {
                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("\nResuming transfer...\n");
                Thread.Sleep(5000);
                Console.ResetColor();

                //Set the checkpoint as the last transfer context's checkpointto resume from where we left off
                checkpoint = context.LastCheckpoint;
                try
                {
                    // The upload builds a new context from the restored checkpoint, so the
                    // transfer manager skips data that was already sent. The checkpoint is cleared
                    // afterwards so that the next UploadFile starts fresh.
                    await UploadFileWithPauseAndResume(callBackID, sourcePath, destinationPath, fileType);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Resume failed");
                }
                checkpoint = null;
            }
        }

        /// <summary>
        /// This sets a static, process-wide Data Movement setting, so the limit of 5 concurrent
        /// operations applies to every transfer in the process and not just this actor's.
        /// </summary>
        public void SetNumberOfParallelOperations()
        {

            TransferManager.Configurations.ParallelOperations = 5;
        }



        /// <summary>
        /// A one-shot Azure upload that always starts from an empty checkpoint. Its cancellation
        /// source is local, so PauseFile and ResumeFile cannot reach it.
        /// </summary>
        public async Task Uploadblob(string callbackid, string localpath, string destinationPath)
        {

            CloudBlockBlob blockBlob = GetCloudBlobAsync("", destinationPath, BlobType.BlockBlob);
            long size = new System.IO.FileInfo(localpath).Length;
            //need to create a new checkpoint in case of new transfer
            TransferCheckpoint checkpoint = null;

            SingleTransferContext context = GetSingleTransferContext(checkpoint, size, callbackid);

            CancellationTokenSource cancellationSource = new CancellationTokenSource();

            Console.WriteLine("\n Transfer started...");

            Stopwatch stopWatch = Stopwatch.StartNew();

            try
            {
                await TransferManager.UploadAsync(localpath, blockBlob, null, context, cancellationSource.Token);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Each progress report is converted to a percentage of the whole file and sent to the
        /// account manager. For example, 2,500,000 bytes of 10,000,000 gives 25. A zero-length file
        /// divides by zero in double arithmetic and yields NaN.
        /// </summary>
        public SingleTransferContext GetSingleTransferContext(TransferCheckpoint checkpoint, long totalFileSize, string callbackId)
        {

            SingleTransferContext context = new SingleTransferContext(checkpoint);

            context.ProgressHandler = new Progress<Microsoft.Azure.Storage.DataMovement.TransferStatus>((progress) =>
            {
                Console.BackgroundColor = ConsoleColor.Red;
                Console.ForegroundColor = ConsoleColor.White;
                var progressPercentage = (Convert.ToDouble(progress.BytesTransferred) / totalFileSize) * 100;
                ActorSystemRefs.AccountManager.Tell(new TransferProgress(_accountId, callbackId, progressPercentage));
                Console.ResetColor();
            });

            return context;
        }

        /// <summary>
        /// The connection string is treated as a container URI, so the container name argument is
        /// not consulted. The blob name is resolved relative to that container.
        /// </summary>
        public CloudBlockBlob GetCloudBlobAsync(string containerName, string blobName, BlobType blobType)
        {
            if (string.IsNullOrEmpty(connectionstring))
            {
                Log.Information("SasToken Empty");
                return null;
            }
            container = new CloudBlobContainer(new Uri(connectionstring));
            switch (blobType)
            {
                case BlobType.Unspecified:
                    throw new ArgumentException(string.Format("Invalid blob type {0}", blobType.ToString()), "blobType");
                // Block, page and append types all yield a block blob reference, since the
                // method's return type is CloudBlockBlob.
                case BlobType.BlockBlob:
                    return container.GetBlockBlobReference(blobName);
                case BlobType.PageBlob:
                    return container.GetBlockBlobReference(blobName);
                case BlobType.AppendBlob:
                    return container.GetBlockBlobReference(blobName);
                default:
                    throw new ArgumentException(string.Format("Invalid blob type {0}", blobType.ToString()), "blobType");
            }

        }
    }
}
