/*
 * Backs a file browser view. A FileViewActor is created on the synchronized dispatcher with this
 * view model, and relay commands send it upload, create-folder, folder-selection, delete and
 * file-track requests. Each command is built on the first read of its property and then cached.
 * Upload, create-folder and folder-selection are dropped while IsBusy is set; delete and
 * file-track sending skip that check. On appearing, the actor is subscribed to file updates and
 * told to open SharedUtils.CurrentFolderLocation; on disappearing, it is unsubscribed.
 */
using System.Collections.Generic;
using System.IO;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Models;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    using GalaSoft.MvvmLight.Command;

    public class FilesViewModel : BaseViewModel
    {
        private ObservableCollection<FileItem> filesCollection;
        /// <summary>
        /// This is the notification name that the ErrorMessage setter raises. Its text is the
        /// property's own name.
        /// </summary>
        public const string DisplayErrorMessage = "ErrorMessage";
        private string errorMessage;
        private string[] fileTrackData;
        private RelayCommand<List<string>> uploadFileCommand;
        private RelayCommand<string> selectFileCommand;
        private RelayCommand<List<string>> createFolderCommand;
        private RelayCommand<string> fileTrackCommand;
        private RelayCommand selectAllFileCommand;
        private RelayCommand<List<FileItem>> deleteFileCommand;
        private RelayCommand<string[]> sendFileTrackInfoCommand;

        public string ErrorMessage
        {
            get { return this.errorMessage; }
            // Broadcast is off, and the change is raised under DisplayErrorMessage rather than the
            // caller's name.
            set { this.Set(ref this.errorMessage, value, false, DisplayErrorMessage); }
        }

        public string[] FileTrackData
        {
            get { return this.fileTrackData; }
            set { this.Set(ref this.fileTrackData, value); }
        }

        public ObservableCollection<FileItem> FilesCollection
        {
            get
            {
                return filesCollection;
            }
            set
            {
                Set(ref filesCollection, value);
                // Set notifies only when the stored reference changes. This explicit raise also
                // notifies when the same collection is assigned again.
                RaisePropertyChanged("FilesCollection");
            }
        }
        public FilesViewModel()
        {
            filesCollection = new ObservableCollection<FileItem>();
            this.errorMessage = string.Empty;
            // Unlike FileTrackViewModel, nothing is told to the actor here. The first folder load
            // comes from OnAppearing.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new FileViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }
        public RelayCommand<List<string>> UploadFileCommand
        {
            get
            {
                return this.uploadFileCommand ?? (this.uploadFileCommand = new RelayCommand<List<string>>(
                                                  (filePath) => { this.ExecuteFileUploadCommand(filePath); }));
            }
        }

        /// <summary>
        /// The list needs at least two entries: [0] and [1] become the two UploadFileMessage
        /// arguments, in that order. A shorter list throws ArgumentOutOfRangeException inside the
        /// busy scope.
        /// </summary>
        private void ExecuteFileUploadCommand(List<string> _filePath)
        {
            // A request that arrives while busy is dropped, not queued.
            if (this.IsBusy)
            {
                return;
            }

            using (this.BusyContext())
            {
                Actor.Tell(new UploadFileMessage(_filePath[0], _filePath[1]));
            }
        }


        public RelayCommand<string> SelectFileCommand
    {
      get
      {
        return this.selectFileCommand ?? (this.selectFileCommand = new RelayCommand<string>(
          (dirpath) =>
          {
            this.ExecuteFileSelectedCommand(dirpath);
          }));
      }
        }

        public RelayCommand<List<string>> CreateFolderCommand
        {
            get
            {
                return this.createFolderCommand ?? (this.createFolderCommand = new RelayCommand<List<string>>(
                                                  (parms) => { this.ExecuteCreateFolder(parms); }));
            }
        }
        /// <summary>
        /// Same two-entry rule as uploads: folderPath[0] and folderPath[1] go to CreateFolder in
        /// that order.
        /// </summary>
        private void ExecuteCreateFolder(List<string> folderPath)
        {
            if (this.IsBusy)
            {
                return;
            }

            using (this.BusyContext())
            {
                Actor.Tell(new CreateFolder(folderPath[0], folderPath[1]));
            }
        }
         
        /// <summary>
        /// Folder selection from the view goes through the busy check. OnAppearing tells
        /// FolderSelection directly and skips it.
        /// </summary>
        private void ExecuteFileSelectedCommand(string _dirpath)
        {
            if (this.IsBusy)
            {
                return;
            }

            using (this.BusyContext())
            {
                Actor.Tell(new FolderSelection(_dirpath));
            }
        }

       public RelayCommand<string> FileTrackCommand
        {
            get
            {
                return this.fileTrackCommand
                       ?? (this.fileTrackCommand =
                           new RelayCommand<string>(
                               fileId =>
                               {
                                   this.ExecutefileTrackCommand(fileId);
                               }));
            }
        }



       public RelayCommand SelectAllFileCommand
        {
            get
            {
                return this.selectAllFileCommand
                       ?? (this.selectAllFileCommand =
                           new RelayCommand(
                               () =>
                               {
                                   this.ExecuteAllFileSelectedCommand();
                               }));
            }
        }


        private void ExecuteAllFileSelectedCommand()
        {
        }


        /// <summary>
        /// Navigates at once with the id as the only page parameter; the actor is not involved.
        /// </summary>
        private void ExecutefileTrackCommand(string fileId)
        {
            ActorSystemRefs.Navigation.NavigateTo("FileTrackPage", new[] { fileId });
        }

       public RelayCommand<List<FileItem>> DeleteFileCommand
        {
            get
            {
                return this.deleteFileCommand ?? (this.deleteFileCommand = new RelayCommand<List<FileItem>>(
                                                 (fileList) => { this.ExecuteDeleteFileCommand(fileList); }));
            }
        }

        /// <summary>
        /// The list itself is the message, with no wrapper type and no busy check.
        /// </summary>
        private void ExecuteDeleteFileCommand(List<FileItem> fileList)
        {
            Actor.Tell(fileList);
        }

        public RelayCommand<string[]> SendFileTrackInfoCommand
        {
            get
            {
                return this.sendFileTrackInfoCommand
                       ?? (this.sendFileTrackInfoCommand =
                           new RelayCommand<string[]>(
                               data =>
                               {
                                   this.ExecutesendFileTrackInfoCommandCommand(data);
                               }));
            }
        }

        /// <summary>
        /// FileTrackData is stored first, so the array is already on the view model when
        /// SendFileTrack is told. The command itself carries no data.
        /// </summary>
        private void ExecutesendFileTrackInfoCommandCommand(string[] data)
        {
            this.FileTrackData = data;
            this.Actor.Tell(FileItemViewActorCommands.SendFileTrack);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            ActorSystemRefs.AccountManager.Tell(new SubscribeToFiles(Actor));
            // Every appearance asks again for the current folder, so returning to the view reloads
            // it.
            Actor.Tell(new FolderSelection(SharedUtils.CurrentFolderLocation));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromFiles(Actor));
        }
    }
}
