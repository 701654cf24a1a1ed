/*
 * An Akka actor connects the files screen's view model to local storage, the account's Realm
 * database and the AccountManager actor. Each handler reads one incoming message, does its local
 * work, tells AccountManager what changed and writes results back into the view model's
 * FilesCollection or ErrorMessage. Creating a folder and uploading a file both touch the disk
 * first and then notify AccountManager. Progress and status messages patch matching items in
 * place. Deletes go out either as enbox file deletes or as message deletes, depending on the first
 * item's parent path.
 */
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Akka.Actor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class FileViewActor : ReceiveActor
    {
        /// <summary>
        /// The view model this actor reads from and writes to; handlers change FilesCollection and
        /// ErrorMessage directly.
        /// </summary>
        private readonly FilesViewModel _viewModel;
        private AccountSettings accountSettings;
        public FileViewActor(FilesViewModel viewModel)
        {
            _viewModel = viewModel;
            // Built once, for the account that is active at construction, and only its DisplayName
            // is used; SenderId, by contrast, reads ActiveAccount each time.
            accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            // Handlers are registered here, inside the constructor, as ReceiveActor expects.
            Ready();
        }

        private void Ready()
        {
            Receive<FileItemViewActorCommands>(message =>
            {
                if (message == FileItemViewActorCommands.SendFileTrack)
                {
                    try
                    {
                        FileTrack track = new FileTrack();
                        // FileTrackData is used positionally: index 0 is "True" to send now, index
                        // 1 is the track id, and index 2 is "Open" or "Close".
                        track.FileTrackId = _viewModel.FileTrackData[1].ToString();
                        track.SenderId = ActorSystemRefs.ActiveAccount;
                        track.SenderName = accountSettings.DisplayName;
                        track.UpdatedDate = DateTime.UtcNow;
                        if (_viewModel.FileTrackData[2] == "Open")
                        {
                            // The id and local start time are stored statically, so a later
                            // "Close" message can compute how long the file stayed open.
                            SharedUtils.FileTrackID = _viewModel.FileTrackData[1].ToString();
                            SharedUtils.FileOpenedTime = DateTime.Now;
                            track.Type = TransactionType.FileOpened;
                        }
                        else if (_viewModel.FileTrackData[2] == "Close")
                        {
                            // Example: opened at 10:15:00 and closed at 10:47:05 gives a span
                            // formatted as "00:32:05"; hh shows only the hours component of the
                            // span.
                            var difference = DateTime.Now - SharedUtils.FileOpenedTime;
                            var result = string.Format("{0:hh\\:mm\\:ss}", difference);
                            track.Duration = result;
                            track.Type = TransactionType.FileClosed;
                        }
                        // With "True" the track goes straight to AccountManager; otherwise it is
                        // persisted to Realm with IsSent false.
                        if (_viewModel.FileTrackData[0] == "True")
                            ActorSystemRefs.AccountManager.Tell(new SendFileTrack(track.FileTrackId, track.SenderId, track.Type, track.Duration));
                        else
                        {
                            track.IsSent = false;
                            RealmDatabase.SaveFileTrackItem(ActorSystemRefs.ActiveAccount, track);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            });

            Receive<FolderSelection>(command =>
            {
                // Reloads the listing for the folder from the database rather than from disk.
                ObservableCollection<FileItem> fileItems = RealmDatabase.GetFileItems(ActorSystemRefs.ActiveAccount, command.FolderPath);
                _viewModel.FilesCollection.Clear();
                // Hides only the "enboxfiles" directory that sits directly under "/<account>",
                // e.g. Parent "/acct1"; an entry of the same name deeper in the tree stays.
                var file = fileItems.Where(x => x.IsDirectory == true && x.Name == "enboxfiles" && x.Parent == "/" + ActorSystemRefs.ActiveAccount).FirstOrDefault();
                if (file != null)
                    fileItems.Remove(file);
                // The collection is replaced with a new reference after being cleared, so bindings
                // must listen to the property as well as to the collection.
                _viewModel.FilesCollection = fileItems;
            });

            Receive<CreateFolder>(command =>
            {
                AppSettings settings = new AppSettings();
                // The relative path joins the parent path and the folder name, e.g. "acct1/docs"
                // and "New" give "acct1/docs/New".
                string relativeFolderPath = Path.Combine(command.FolderParentPath, command.FolderName);
                FileItem newFolderItem = new FileItem()
                {
                    Name = command.FolderName,
                    FilePath = command.FolderName,
                    CreatedTime = DateTime.Now,
                    Parent = command.FolderParentPath,
                    IsDirectory = true,
                    Status = Core.FileStatus.NotDownloaded,
                };
                // Plain concatenation: a base of "/data/" with "acct1/docs/New" gives
                // "/data/acct1/docs/New".
                string fullPath = settings.InternalStorageBasePath + relativeFolderPath;
                if (!Directory.Exists(fullPath))
                {
                    // When the folder is missing on disk but already recorded in the database, no
                    // duplicate AddFileItem is sent, and the disk folder is still created below.
                    bool isAlreadyExist = RealmDatabase.CheckIfDirectoryExist(ActorSystemRefs.ActiveAccount, newFolderItem.Parent, newFolderItem.FilePath);

                    if (!isAlreadyExist)
                        ActorSystemRefs.AccountManager.Tell(new AddFileItem(ActorSystemRefs.ActiveAccount, newFolderItem));
                    try
                    {
                        if (!Directory.Exists(fullPath))
                        {
                            Directory.CreateDirectory(fullPath);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        _viewModel.ErrorMessage = ex.Message;
                    }
                }
                else
                {
                    // When the folder already exists on disk, nothing is sent to AccountManager
                    // and only the error is shown.
                    _viewModel.ErrorMessage = "Directory already exists.....";
                }

            });

            Receive<UploadFileMessage>(command =>
            {

                AppSettings settings = new AppSettings();
                string filepath = command.FilePath;
                // Only the file name is kept from the source path, so "C:\in\a.pdf" uploaded to
                // "acct1/docs" lands at "acct1/docs/a.pdf" under the storage base.
                string relativePathInStorage = Path.Combine(command.FolderParentPath, Path.GetFileName(filepath));
                string pathInStorage = Path.Combine(settings.InternalStorageBasePath, relativePathInStorage);

                try
                {
                    // An existing file with the same name is never overwritten; the user gets an
                    // error instead.
                    if (!File.Exists(pathInStorage))
                    {
                        File.Copy(filepath, pathInStorage);
                        try
                        {
                            FileInfo info = new FileInfo(pathInStorage);

                            long fileSizeInBytes = info.Length;

                            // Unlike a created folder, an uploaded file's Parent gets a leading
                            // "/".
                            FileItem item = new FileItem()
                            {
                                FileId = Guid.NewGuid().ToString(),
                                Name = Path.GetFileName(filepath),
                                FilePath = Path.GetFileName(filepath),
                                CreatedTime = DateTime.Now,
                                Parent = "/" + command.FolderParentPath,
                                IsDirectory = false,
                                RelativePath = relativePathInStorage,
                                FileSize = fileSizeInBytes,
                                Status = Core.FileStatus.Uploading,
                                Extension = Path.GetExtension(filepath)
                            };

                            // The clone is what goes to AccountManager; item itself stays in use
                            // below to build the paths and the transfer record.
                            FileItem fileItem = item.Clone();
                            ActorSystemRefs.AccountManager.Tell(new AddFileItem(ActorSystemRefs.ActiveAccount, fileItem));

                            // localPath is rebuilt from Parent with its leading slash trimmed,
                            // e.g. "/acct1/docs" and "a.pdf" give base + "acct1/docs/a.pdf".
                            string localPath = Path.Combine(settings.InternalStorageBasePath, item.Parent.TrimStart('/') + "/" + item.Name);
                            TransferHistory newTransferItem = new TransferHistory()
                            {
                                FileId = item.FileId,
                                IsDownload = false,
                                Status = Core.TransferStatus.NotStarted,
                                CurrentSize = 0,
                                Priority = 1
                            };

                            // All three messages go to the same actor from this sender in order:
                            // the item record, then the transfer record for its FileId, then the
                            // upload command.
                            ActorSystemRefs.AccountManager.Tell(new AddTransferItem(ActorSystemRefs.ActiveAccount, newTransferItem));
                            ActorSystemRefs.AccountManager.Tell(new UploadFile(item.FileId, localPath, relativePathInStorage, FileItemType.Cloud));
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Debugger.Break();
                        }
                    }
                    else
                    {
                        _viewModel.ErrorMessage = "File already exists.....";
                    }

                }
                catch (System.Exception ex)
                {
                    _viewModel.ErrorMessage = ex.Message;
                }
            });

            // Refreshes the list by running the view model's select command for the parent path
            // that changed.
            Receive<FileItemUpdated>(message => { _viewModel.SelectFileCommand.Execute(message.UpdatedParentPath); });

            Receive<TransferProgress>(message =>
            {
                try
                {
                    // SingleOrDefault throws when two items share a FileId; the exception is
                    // caught and the update is dropped.
                    var fileItem = _viewModel.FilesCollection.Where(x => x.FileId == message.FileId).SingleOrDefault();
                    if (fileItem != null)
                    {
                        var itemIndex = _viewModel.FilesCollection.IndexOf(fileItem);
                        fileItem.progress = message.Progress;
                        // Writing the same item back at its index raises a Replace notification on
                        // the collection, so bound views redraw the progress.
                        _viewModel.FilesCollection[itemIndex] = fileItem;
                    }
                }
                catch (Exception ex)
                {

                }
            });


            Receive<UpdateFileStatus>(message =>
            {
                try
                {
                    var fileItem = _viewModel.FilesCollection.Where(x => x.FileId == message.CallBackID).SingleOrDefault();

                    if (fileItem != null)
                    {
                        var realm = RealmDatabase.GetInstance(ActorSystemRefs.ActiveAccount);
                        // Status is set inside a Realm write, which Realm requires when the item
                        // is a managed object.
                        realm.Write(() =>
                        {
                            var itemIndex = _viewModel.FilesCollection.IndexOf(fileItem);
                            fileItem.Status = message.FileStatus;
                            _viewModel.FilesCollection[itemIndex] = fileItem;
                            _viewModel.RaisePropertyChanged("FilesCollection");
                        });
                    }
                }
                catch (Exception ex)
                {
                }

            });

            Receive<FolderDelete>(messageList =>
            {
                // After a folder delete, the current folder is reloaded by sending FolderSelection
                // to this same actor.
                Self.Tell(new FolderSelection(SharedUtils.CurrentFolderLocation));
            });

            Receive<List<FileItem>>(messageList =>
                {
                    string firstItemParent = string.Empty;
                    if (messageList != null)
                    {
                        // Example: Parent "/acct1/enboxfiles/x" splits into "", "acct1",
                        // "enboxfiles", "x", so element 2 is "enboxfiles"; only the first item
                        // decides the route for the whole batch.
                        firstItemParent = messageList[0].Parent.Split('/').ElementAtOrDefault(2) ?? string.Empty;
                    }

                    //If Parent equal to enboxFile then call the below method.
                    var isParentEnboxEqual = firstItemParent.Equals("enboxfiles");
                    if (isParentEnboxEqual)
                    {
                        var fileIdList = new List<string>();
                        foreach (var item in messageList)
                        {
                            fileIdList.Add(item.FileId);
                        }
                        // Every file id in the batch goes out in one DeleteEnboxFileItems message.
                        ActorSystemRefs.AccountManager.Tell(new DeleteEnboxFileItems(fileIdList));
                    }
                    else
                    {

                        var messagesList = new List<Models.Message>();

                        foreach (var item in messageList)
                        {
                            // Each item's message is looked up by its MessageToken; when one is
                            // found, a clone is queued for deletion and the item is removed from
                            // the view by FileId.
                            Models.Message messageItem = RealmDatabase.GetMessage(ActorSystemRefs.ActiveAccount, item.MessageToken);

                            if (messageItem != null)
                            {
                                Models.Message messageItemClone = messageItem.Clone();
                                messagesList.Add(messageItemClone);

                                var file = _viewModel.FilesCollection.Where(x => x.FileId == item.FileId).FirstOrDefault();
                                if (file != null)
                                    _viewModel.FilesCollection.Remove(file);
                            }
                            else if (item.MessageToken != null)
                            {
                                try
                                {
                                    // With no stored message but a token present, the item is
                                    // removed from the view by token match, and nothing is queued
                                    // for it.
                                    var file = _viewModel.FilesCollection.Where(x => x.MessageToken == item.MessageToken).FirstOrDefault();
                                    if (file != null)
                                        _viewModel.FilesCollection.Remove(file);
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                        }
                        // Sent even when no messages were found, in which case the list is empty.
                        ActorSystemRefs.AccountManager.Tell(new DeleteMessages(messagesList));
                    }
                }
            );
        }
    }
}
