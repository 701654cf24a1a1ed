/*
 * Static helper holding process-wide call, file-tracking and app state, plus file-system routines
 * that mirror an account's local folders as FileItem records. Each folder or file entry is
 * registered only after RealmDatabase.CheckIfDirectoryExist finds no record with the same Parent
 * and FilePath. It is registered either by telling the AccountManager actor an AddFileItem message
 * or by writing to RealmDatabase directly. CreateDirectories assigns the base paths, and later
 * methods read them back through AccountSettings, AppSettings and EnBoxBasePath. GetEnboxFiles
 * walks blob storage recursively through ListBlobsAsync. Most methods swallow exceptions and
 * return an empty string, zero or null instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Landatro.CSuite.SharedClient.ViewModels;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Serilog;
using Microsoft.WindowsAzure.Storage.Blob;
using System.Threading.Tasks;
using System.Linq;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.SharedClient.Helpers
{
    public static class SharedUtils
    {
        public const string DeviceLimitMsg = "Your Devices Limit Reached.Please delete your old devices first to get authenticate " +
                                  "with new device";
        private static CallScreenState _callScreenState ;
        public static CallScreenState CallScreenState
        {
            get { return _callScreenState; }
            set { _callScreenState = value; }
        }


        /// <summary>
        /// Each tone property returns a fixed sound file name. CallConnectingTone and CallBackTone
        /// return the same file.
        /// </summary>
        public static string BusyTone
        {
            get { return "busy.wav"; }
        }

        public static string CallConnectingTone
        {
            get { return "connecting.wav"; }
        }
        public static string CallWaitingTone
        {
            get { return "call_waiting.wav"; }
        }
        /// <summary>
        /// Public mutable statics shared by every caller in the process. Whatever writes them last
        /// determines what every reader sees.
        /// </summary>
        public static CallState CurrentCallState;
        public static CallStatus  CurrentCallStatus ;
        public static int NoOfLines = 50;
        public static bool IsProtectionScreen = false;
        public static bool IsCallPINProtection = false;
        public static string CallEndTone
        {
            get { return "beep.wav"; }
        }

        public static string CallNetworkLostTone
        {
            get { return "Network_lost.wav"; }
        }

        public static string CallBackTone
        {
            get { return "connecting.wav"; }
        }

        public static string CallRingingTone
        {
            get { return "ringback.wav"; }
        }

        public static string ClientLogsPath { get; set; }

        /// <summary>
        /// A single list shared across the process, created once when the type initializes.
        /// </summary>
        public static List<SelectedFriendInfo> SelectedFriendItems = new List<SelectedFriendInfo>();
        private static string _fileTrackId;

        public static string FileTrackID
        {
            get { return _fileTrackId; }
            set { _fileTrackId = value; }
        }
        /// <summary>
        /// The backing field is public as well as the property, and both read and write the same
        /// value. GetFileTrackItem sets it on "Open" and reads it on "Close".
        /// </summary>
        public static DateTime _fileOpenedTime;
        public static DateTime FileOpenedTime
        {
            get { return _fileOpenedTime; }
            set { _fileOpenedTime = value; }
        }

        private static int _evaporateInterval;
        public static int EvaporateIntervalTime
        {
            get { return _evaporateInterval; }
            set { _evaporateInterval = value; }
        }
        public static string UserStatusMessage
        {
            get { return _userStatusMessage; }
            set { _userStatusMessage = value; }
        }

        private static string _userStatusMessage;
        /// <summary>
        /// Replaced with a new container on every ListBlobsAsync call that has a SAS token.
        /// </summary>
        private static CloudBlobContainer container;
        private static string _dbPwd;

        /// <summary>
        /// Holds an empty string until CreateDirectories sets it to the account's enboxfiles
        /// folder, so CreateEnboxDirectory depends on that call coming first.
        /// </summary>
        private static string EnBoxBasePath = string.Empty;
        public static AppStateType AppState;
        private static string _appVersion;
        public static bool GsmIdle = true;
        /// <summary>
        /// Evaluated once, when the type first initializes. A later change of ActiveAccount does
        /// not update it unless the setter is used.
        /// </summary>
        private static string _currentFolderLocation = $"/{ActorSystemRefs.ActiveAccount}";
        public static string CurrentFolderLocation
        {
            get { return _currentFolderLocation; }
            set { _currentFolderLocation = value; }
        }

        /// <summary>
        /// Returns the ChatFilesBasePath/folderName/filename path. On first use it creates the
        /// folder and registers it as a chat directory under "/&lt;accountId&gt;/chatfiles". For
        /// example, folderName "u1" and filename "a.jpg" give &lt;ChatFilesBasePath&gt;/u1/a.jpg.
        /// Any exception returns an empty string, including the one SingleOrDefault throws when
        /// several Friend records share the UserId.
        /// </summary>
        public static string LocalFileDirectory(string folderName, string filename, string accountId)
        {
            try
            {
                AccountSettings accountSettings = new AccountSettings(accountId);
                var realmDb = RealmDatabase.GetInstance(accountId);
                string dirPath = System.IO.Path.Combine(accountSettings.ChatFilesBasePath, folderName);
                // Registration happens only when the folder is newly created on disk. A folder
                // that already exists without a record is not registered here.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                    // The folder name is expected to be a friend's UserId; if no friend matches,
                    // the folder name itself is used as the display name.
                    var friend = realmDb.All<Friend>().SingleOrDefault(x => x.UserId == folderName);
                    var fileItem = new FileItem();
                    fileItem.Name = friend != null ? friend.DisplayName : folderName;
                    fileItem.FilePath = folderName;
                    fileItem.IsDirectory = true;
                    fileItem.CreatedTime = DateTime.Now;
                    fileItem.Type = FileItemType.Chat;
                    fileItem.Parent = "/" + accountId + "/chatfiles";
                    // Guards against a second record for the same Parent and FilePath, since the
                    // record may already exist even though the disk folder was missing.
                    var isDirectoryExist = RealmDatabase.CheckIfDirectoryExist(accountId, fileItem.Parent, fileItem.FilePath);

                    if(!isDirectoryExist)
                        ActorSystemRefs.AccountManager.Tell(new AddFileItem(accountId, fileItem));
                }
                string filepath = System.IO.Path.Combine(dirPath, filename);

                return filepath;
            }


            catch (Exception ex)
            {
                return "";
            }

        }

        /// <summary>
        /// Appends "(n)" before the extension until no file of that name exists, starting at 1. For
        /// example, if "/d/a.txt" and "/d/a(1).txt" both exist, it returns "/d/a(2).txt". An unused
        /// path is returned unchanged, and any exception gives an empty string.
        /// </summary>
        public static string GetUniqueFilePath(string filepath)
        {
            try
            {
                int count = 1;
                string fullFileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(filepath);
                string extension = System.IO.Path.GetExtension(filepath);
                string dirname = System.IO.Path.GetDirectoryName(filepath);
                string path = filepath;
                while (File.Exists(path))
                {
                    string temp = string.Format("{0}({1})", fullFileNameWithoutExtension, count++);
                    path = System.IO.Path.Combine(dirname, temp + extension);
                }

                return path;
            }
            catch (FileNotFoundException ex)
            {

            }
            catch (Exception ex)
            {
            }

            return string.Empty;

        }

        /// <summary>
        /// Returns the file's length in bytes cast to int. A missing file or any other error
        /// returns 0, because FileInfo.Length throws when the file is absent.
        /// </summary>
        public static int GetFileSize(string filePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                if (fileInfo != null)
                {
                    return (int)fileInfo.Length;
                }
                return 0;

            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Records an outgoing chat file and moves it into the recipient's chat folder. The record
        /// is marked Pending and named by the blob name plus the original extension. Unlike most
        /// methods here, the record goes straight to RealmDatabase rather than through the actor.
        /// For example, "/tmp/pic.png" with blob "b1" for recipient "r" moves to
        /// &lt;InternalStorageBasePath&gt;/&lt;acct&gt;/chatfiles/r/b1.png with FilePath "b1.png".
        /// </summary>
        public static void CreateSendFileItem(string filePath, string messageToken, string cloudBlobName,
            string recipientId, MessageType type, long size, byte[] imageThumbnail, string trackId)
        {
            try
            {
                AppSettings appSettings = new AppSettings();
                FileItem fileItem = new FileItem();
                var accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                fileItem.FileId = Guid.NewGuid().ToString();
                fileItem.CreatedTime = DateTime.Now;
                fileItem.Name = System.IO.Path.GetFileName(filePath);
                fileItem.Extension = System.IO.Path.GetExtension(filePath);
                fileItem.RelativePath = ActorSystemRefs.ActiveAccount + "/" + recipientId + "/OutBox/" + cloudBlobName;
                fileItem.Parent = "/" + ActorSystemRefs.ActiveAccount + "/chatfiles/" + recipientId;
                fileItem.FilePath = cloudBlobName + fileItem.Extension;
                fileItem.MessageToken = messageToken;
                fileItem.Type = FileItemType.Chat;
                fileItem.MessageType = type;
                fileItem.Thumbnail = imageThumbnail;
                fileItem.FileSize = size;
                fileItem.FileTrackId = trackId;
                fileItem.Status = FileStatus.Pending;

                // The existence check runs before the move. If File.Move throws, for example
                // because the target exists, no record is added and the exception is swallowed.
                bool isFileItemAdded = RealmDatabase.CheckIfDirectoryExist(ActorSystemRefs.ActiveAccount, fileItem.Parent, fileItem.FilePath);
                string strNewItemDir = System.IO.Path.Combine(appSettings.InternalStorageBasePath, fileItem.Parent.TrimStart('/'));
                string strNewFilePath = System.IO.Path.Combine(strNewItemDir, fileItem.FilePath);
                // strNewFilePath is already rooted under InternalStorageBasePath, so Path.Combine
                // returns it unchanged as the destination.
                System.IO.File.Move(filePath, System.IO.Path.Combine(strNewItemDir, strNewFilePath));
                if (!isFileItemAdded)//Prevent AddFileItem if Uploaded file already stored
                {
                    RealmDatabase.AddFileItem(ActorSystemRefs.ActiveAccount, fileItem);
                }

            }

            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Returns the last '/'-separated segment after trailing slashes are trimmed, so "a/b/"
        /// gives "b" and "name.txt" is returned as is. Backslashes are not split. Null input throws
        /// inside the try, which leaves the result as an empty string.
        /// </summary>
        public static string GetFileName(string filePath)
        {
            string fileName="";
            try
            {
                if (filePath.Contains("/"))
                {
                    string[] values = filePath.TrimEnd('/').Split('/');
                    fileName = values[values.Length - 1];
                }
                else
                {
                    fileName = filePath;
                }

            }
            catch (Exception ex)
            {

            }
            return fileName;
        }

        /// <summary>
        /// Mirrors one blob-storage level, then recurses into each subdirectory. A directory gets a
        /// record and a local folder under InternalStorageBasePath the first time it is seen. A
        /// blob gets a file record if none exists. A pending download transfer is queued for every
        /// blob, whether or not its record was added.
        /// </summary>
        public static async Task GetEnboxFiles(string direct, bool nested = false)
        {
            try
            {
                AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                var blobList = await ListBlobsAsync(direct);
                foreach (var item in blobList)
                {
                    if (item is CloudBlobDirectory)
                    {
                        CloudBlobDirectory folder = item as CloudBlobDirectory;
                        string strName = GetFileName(folder.Prefix);
                        FileItem fileItem = new FileItem();
                        fileItem.Name = strName;
                        fileItem.FilePath = strName;
                        fileItem.Extension = System.IO.Path.GetExtension(folder.Prefix);
                        fileItem.IsDirectory = true;
                        // Builds the parent in the same "/account/…" form used elsewhere. For
                        // example, the prefix "acct/enboxfiles/" becomes "/acct/enboxfiles".
                        fileItem.Parent = "/" + folder.Parent.Prefix.TrimEnd('/');
                        fileItem.Status = FileStatus.Normal;
                        fileItem.Clone();
                        bool isFileItemAdded = RealmDatabase.CheckIfDirectoryExist(ActorSystemRefs.ActiveAccount,
                            fileItem.Parent, fileItem.FilePath);
                        if (!isFileItemAdded)
                        {
                            string directory = accountSettings.InternalStorageBasePath + "/" + folder.Parent.Prefix + strName;
                            Directory.CreateDirectory(directory);
                            ActorSystemRefs.AccountManager.Tell(new AddFileItem(ActorSystemRefs.ActiveAccount, fileItem));
                        }

                        // For example, the parent prefix "acct/enboxfiles/" and name "x" give
                        // "acct/enboxfiles/x" for the next level down.
                        string Newdir = folder.Parent.Prefix + strName;
                        await GetEnboxFiles(Newdir, true);
                    }
                    else if (item is CloudBlockBlob)
                    {
                        var file = item as CloudBlockBlob;
                        // Loads the blob's properties so that LastModified and Length are filled
                        // in before they are read below.
                        await file.FetchAttributesAsync();
                        string strName = GetFileName(file.Name);
                        FileItem fileItem = new FileItem();
                        fileItem.FileId = Guid.NewGuid().ToString();
                        fileItem.Name = strName;
                        fileItem.Extension = System.IO.Path.GetExtension(strName);
                        fileItem.FilePath = strName;
                        fileItem.IsDirectory = false;
                        fileItem.Parent = "/" + file.Parent.Prefix.TrimEnd('/');
                        fileItem.LastModifiedTime = file.Properties.LastModified.Value.DateTime;
                        fileItem.FileSize = file.Properties.Length;
                        bool isFileItemAdded = RealmDatabase.CheckIfDirectoryExist(ActorSystemRefs.ActiveAccount,
                            fileItem.Parent, fileItem.FilePath);
                        if (!isFileItemAdded)
                        {
                            ActorSystemRefs.AccountManager.Tell(new AddFileItem(ActorSystemRefs.ActiveAccount, fileItem));
                        }

                        var transferItem = new TransferHistory
                        {
                            FileId = fileItem.FileId,
                            IsDownload = true,
                            Status = TransferStatus.Pending,
                            CurrentSize = 0,
                            Priority = 1

                        };
                        ActorSystemRefs.AccountManager.Tell(new AddTransferItem(ActorSystemRefs.ActiveAccount, transferItem));
                    }

                }
                // Only the top-level call marks the enbox files as loaded. Nested calls rethrow,
                // so a failure anywhere in the tree reaches the top-level catch and the flag stays
                // unset.
                if (!nested)
                    accountSettings.IsEnboxFilesLoded = true;

            }
            catch (Exception ex)
            {
                if (nested)
                    throw;
            }
        }
        /// <summary>
        /// Lists the direct children of dirPath through the container URI held in the account's
        /// SasToken. It pages with the continuation token until the service returns null. The
        /// listing is hierarchical, so subfolders come back as CloudBlobDirectory items. An empty
        /// token is logged and yields an empty list.
        /// </summary>
        public static async Task<List<IListBlobItem>> ListBlobsAsync(string dirPath)
        {
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            var sasToken = accountSettings.SasToken;
            if (!string.IsNullOrEmpty(sasToken))
            {


                container = new CloudBlobContainer(new Uri(sasToken));

                BlobContinuationToken continuationToken = null;
                CloudBlobDirectory dir = container.GetDirectoryReference(dirPath);
                BlobResultSegment resultUnderDirSegment = await dir.ListBlobsSegmentedAsync(false,
                    BlobListingDetails.None, int.MaxValue, null, null, null);
               
                List<IListBlobItem> results = new List<IListBlobItem>();
                do
                {

                    BlobResultSegment blobResult = await dir.ListBlobsSegmentedAsync(continuationToken);
                    // Get next segment
                    continuationToken = blobResult.ContinuationToken;
                    results.AddRange(blobResult.Results);

                    // Loop until all blobs have been returned

                } while (continuationToken != null);

                return results;
            }

            Log.Information("SasToken Empty");
            return new List<IListBlobItem>();
        }

        /// <summary>
        /// Does nothing without an active account. Under &lt;Personal&gt;/&lt;account&gt; it sets
        /// the paths for chatfiles, enboxfiles, notes, profiles, tempfiles and
        /// profilethumbnailbasepath. It creates all of these on disk except enboxfiles, which
        /// CreateEnboxDirectory creates. Records are registered only for the account root,
        /// chatfiles and enboxfiles. Exceptions are logged and stop the remaining steps.
        /// </summary>
        public static void CreateDirectories()
        {
            if (!string.IsNullOrEmpty(ActorSystemRefs.ActiveAccount))
            {
                AppSettings appSettings = new AppSettings();
                AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                try
                {

                    //*********CSuite Directory*********

                    //By Default, This will be the main directory for getting and saving our application
                    string InternalStoragePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    string path = System.IO.Path.Combine(InternalStoragePath, ActorSystemRefs.ActiveAccount);
                    // This holds the Personal folder itself, not the account folder. Callers add
                    // the account through Parent paths such as "/<acct>/chatfiles".
                    accountSettings.InternalStorageBasePath = InternalStoragePath;
                    //fileItem for ActiveAccount
                    FileItem fileItemAccount = new FileItem();
                    fileItemAccount.Name = ActorSystemRefs.ActiveAccount;
                    fileItemAccount.FilePath = ActorSystemRefs.ActiveAccount;
                    fileItemAccount.CreatedTime = DateTime.Now;
                    // The account root is the only entry whose parent is "/", and its children use
                    // "/" plus the account id.
                    fileItemAccount.Parent = "/";
                    fileItemAccount.IsDirectory = true;
                    bool isFileItemAddedaccount = RealmDatabase.CheckIfDirectoryExist(ActorSystemRefs.ActiveAccount, fileItemAccount.Parent, fileItemAccount.FilePath);
                    if (!isFileItemAddedaccount)
                    {
                        ActorSystemRefs.AccountManager.Tell(new AddFileItem(ActorSystemRefs.ActiveAccount, fileItemAccount));
                    }
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }


                    //*********Sub-Directory : ChatFiles directory*********

                    string newDirChatFiles = System.IO.Path.Combine(path, "chatfiles");


                    //*********Sub-Directory : EnboxFiles*********

                    EnBoxBasePath = System.IO.Path.Combine(path, "enboxfiles");

                    //*********Sub-Directory : Notes directory*********

                    string newDirNotes = System.IO.Path.Combine(path, "notes");

                    //*********Sub-Directory : Profile directory*********
                    string newDirProfile = System.IO.Path.Combine(path, "profiles");

                    //*********Sub-Directory : Temporary Files directory*********
                    string newDirTempFile = System.IO.Path.Combine(path, "tempfiles");

                    //*********Sub-Directory : Profile thumbnail directory*********
                    string newDirProfileThumbnail = System.IO.Path.Combine(path, "profilethumbnailbasepath");

                    //creation of tempFile directory
                    if (!System.IO.Directory.Exists(newDirTempFile))
                    {
                        System.IO.Directory.CreateDirectory(newDirTempFile);
                    }
                    accountSettings.TempFilesBasePath = newDirTempFile;
                    accountSettings.ChatFilesBasePath = newDirChatFiles;
                    accountSettings.EnboxFilesBasePath = EnBoxBasePath;
                    accountSettings.ProfileBasePath = newDirProfile; ;
                    accountSettings.ProfileThumbNailBasePath = newDirProfileThumbnail;
                    appSettings.InternalStorageBasePath = InternalStoragePath;
                    bool createFolderProfile = System.IO.Directory.Exists(newDirProfile);
                    if (!createFolderProfile)
                    {
                        System.IO.Directory.CreateDirectory(newDirProfile);
                    }


                    bool createFolderProfileThumb = System.IO.Directory.Exists(newDirProfileThumbnail);
                    if (!createFolderProfileThumb)
                    {
                        System.IO.Directory.CreateDirectory(newDirProfileThumbnail);
                    }


                    appSettings.ExternalStorageBasePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

                    accountSettings.NotesBasePath = newDirNotes;

                    //fileitem for ChatFiles
                    FileItem fileItemChatFiles = new FileItem();
                    fileItemChatFiles.Name = "chatfiles";
                    fileItemChatFiles.FilePath = "chatfiles";
                    fileItemChatFiles.CreatedTime = DateTime.Now;
                    fileItemChatFiles.Parent = "/" + ActorSystemRefs.ActiveAccount;
                    fileItemChatFiles.IsDirectory = true;
                    bool isFileItemAddedChat = RealmDatabase.CheckIfDirectoryExist(ActorSystemRefs.ActiveAccount, fileItemChatFiles.Parent, fileItemChatFiles.FilePath);
                    if (!isFileItemAddedChat)
                    {
                        ActorSystemRefs.AccountManager.Tell(new AddFileItem(ActorSystemRefs.ActiveAccount, fileItemChatFiles));
                    }
                    if (!System.IO.Directory.Exists(newDirChatFiles))
                    {
                        System.IO.Directory.CreateDirectory(newDirChatFiles);
                    }
                    //Notes directory creation
                    if (!System.IO.Directory.Exists(newDirNotes))
                    {
                        System.IO.Directory.CreateDirectory(newDirNotes);
                    }



                    //fileitem for Enboxfilese
                    FileItem fileEnboxItem = new FileItem();
                    fileEnboxItem.Name = "enboxfiles";
                    fileEnboxItem.FilePath = "enboxfiles";
                    fileEnboxItem.CreatedTime = DateTime.Now;
                    fileEnboxItem.Parent = "/" + ActorSystemRefs.ActiveAccount;
                    fileEnboxItem.IsDirectory = true;
                    bool isFileItemAddedEnbox = RealmDatabase.CheckIfDirectoryExist(ActorSystemRefs.ActiveAccount, fileEnboxItem.Parent, fileEnboxItem.FilePath);
                    if (!isFileItemAddedEnbox)
                    {
                        ActorSystemRefs.AccountManager.Tell(new AddFileItem(ActorSystemRefs.ActiveAccount, fileEnboxItem));
                    }
                }
                catch (Exception ex)
                {
                    Serilog.Log.Error("Exception at Create Directories:{0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs only while the enbox folder is missing, so the first call creates it and, if not
        /// yet loaded, starts GetEnboxFiles. That task is not awaited, so this method returns while
        /// the listing continues. GetEnboxFiles catches its own top-level errors.
        /// </summary>
        public static void CreateEnboxDirectory()
        {
            //EnBox directory creation
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            if (!System.IO.Directory.Exists(EnBoxBasePath))
            {
                System.IO.Directory.CreateDirectory(EnBoxBasePath);
                if (!accountSettings.IsEnboxFilesLoded)
                {
                    GetEnboxFiles(ActorSystemRefs.ActiveAccount + "/enboxfiles");
                }
            }
        }

        /// <summary>
        /// Picks the chat subfolder: GroupId for group messages, otherwise Recipient when this
        /// account sent the message and Sender when it received it. The file name is CloudFileName
        /// plus Extension. For example, an outgoing message to "bob" with "b1" and ".jpg" gives
        /// &lt;ChatFilesBasePath&gt;/bob/b1.jpg.
        /// </summary>
        public static string GetFileAbsolutePath(Message msg, string myAccountId)
        {
            string strPath = string.Empty;
            FileMessage message = new FileMessage(msg);
            var accountSettings = new AccountSettings(myAccountId);
            if (message.Sender == myAccountId)
            {
                if (message.Type.HasFlag(MessageType.Group))
                {
                    strPath = System.IO.Path.Combine(accountSettings.ChatFilesBasePath,
                        message.GroupId + "/" + message.CloudFileName + message.Extension);
                }
                else
                {
                    strPath = System.IO.Path.Combine(accountSettings.ChatFilesBasePath, message.Recipient + "/" + message.CloudFileName + message.Extension);
                }
            }
            else
            {
                if (message.Type.HasFlag(MessageType.Group))
                {
                    strPath = System.IO.Path.Combine(accountSettings.ChatFilesBasePath,
                        message.GroupId + "/" + message.CloudFileName + message.Extension);
                }
                else
                {
                    strPath = System.IO.Path.Combine(accountSettings.ChatFilesBasePath, message.Sender + "/" + message.CloudFileName + message.Extension);
                }
            }

            // Message fields build the path, so a value containing ".." could resolve outside the
            // chat folder. Such a path returns an empty string instead.
            if (!IsInsideFolder(accountSettings.ChatFilesBasePath, strPath))
            {
                return string.Empty;
            }

            return strPath;
        }

        /// <summary>
        /// Normalizes both paths with GetFullPath and adds a trailing separator to the base. This
        /// keeps "/x/chat" from matching "/x/chatfiles2". An empty base means the current
        /// directory. The comparison is ordinal, so it is case-sensitive.
        /// </summary>
        private static bool IsInsideFolder(string basePath, string path)
        {
            string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.Ordinal);
        }

        /// <summary>
        /// Expects data[1] to be the track id and data[2] the action. "Open" stores the id and the
        /// local time in the statics. "Close" records the time elapsed since the last Open as
        /// hh:mm:ss, for example 10:00:00 to 11:02:05 gives "01:02:05". The days component is
        /// dropped. Any other action leaves Type and Duration unset, and an array that is too short
        /// returns null.
        /// </summary>
        public static FileTrack GetFileTrackItem(string[] data)
        {
            try
            {
                var accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                FileTrack fileTrack = new FileTrack
                {
                    FileTrackId = data[1],
                    SenderId = ActorSystemRefs.ActiveAccount,
                    SenderName = accountSettings.DisplayName,
                    UpdatedDate = DateTime.UtcNow
                };
                if (data[2] == "Open")
                {
                    FileTrackID = data[1];
                    FileOpenedTime = DateTime.Now;
                    fileTrack.Type = TransactionType.Open;
                }
                else if (data[2] == "Close")
                {
                    TimeSpan openedDuration = DateTime.Now - FileOpenedTime;
                    string ts = string.Format("{0:hh\\:mm\\:ss}", openedDuration);
                    fileTrack.Duration = ts;
                    fileTrack.Type = TransactionType.Close;
                }
                return fileTrack;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// The signed-in user whose storage requests go through its context in UserContexts.
        /// </summary>
        public static Actors.AccountContext CurrentUser { get; set; }

        /// <summary>
        /// Created once and never replaced, so every caller shares the same dictionary.
        /// </summary>
        public static Dictionary<string, Actors.AccountContext> UserContexts { get; } = new Dictionary<string, Actors.AccountContext>();

        /// <summary>
        /// Opens a user's store, as RealmDatabase.GetInstance does.
        /// </summary>
        public static DatabaseIO RealmFactory => ActorSystemRefs.DbIO;

        public static string DBPwd
        {
            get { return _dbPwd; }
            set { _dbPwd = value; }
        }

        /// <summary>
        /// Checks on every read for one fixed database file in the Personal folder, not for a file
        /// per account.
        /// </summary>
        public static bool IsDBFileExists
        {
            get
            {
                string InternalStoragePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                string realmFilePath = System.IO.Path.Combine(InternalStoragePath, "landatrocs.realm");
                bool isExists = System.IO.File.Exists(realmFilePath);

                return isExists;
            }
        }
        public static Dictionary<string, bool> DicAuthStatus
        {
            get { return dicAuthStatus; }
            set { dicAuthStatus = value; }
        }

        /// <summary>
        /// The setters replace these dictionaries, so references held elsewhere keep the old
        /// instance.
        /// </summary>
        static Dictionary<string, bool> dicAuthStatus = new Dictionary<string, bool>();
        static Dictionary<string, bool> dicDeviceLimit = new Dictionary<string, bool>();

        /// <summary>
        /// Subtracts the given number of days from the current local time, keeping the time of day.
        /// For example, 7 gives the same time a week ago, and a negative value gives a future time.
        /// </summary>
        public static DateTime GetDateTimeFromShredDays(int days)
        {

            DateTime currentDate = DateTime.Now;
            DateTime daysResult = currentDate.AddDays(-(days));
            return daysResult;
        }

        public static string AppVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }

        public static Dictionary<string, bool> DicDeviceLimit
        {
            get { return dicDeviceLimit; }
            set { dicDeviceLimit = value; }
        }

        private static bool _isAudioPermissionEnabled;
        public static bool IsAudioPermissionEnabled
        {
            get { return _isAudioPermissionEnabled; }
            set { _isAudioPermissionEnabled = value; }
        }
    }
}
