/*
 * Saves a cropped profile image. It writes the image bytes to a thumbnail file named after UserID,
 * finds or creates a profile file entry in the local Realm database, and asks the account manager
 * actor to upload the file. After that it navigates back. The constructor starts a
 * CropImageViewActor bound to this instance and tells it to load state. profileBitmap and UserID
 * are public fields that the save path reads as it finds them, so they must be filled before the
 * save command runs.
 */
using System;
using System.IO;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class CropImageViewModel : BaseViewModel
    {
        /// <summary>
        /// Passed to Set, so change notifications for SaveButtonDisabled carry this name; it must
        /// match the property name for bindings to update.
        /// </summary>
        public const string SaveButtonPropertyName = "SaveButtonDisabled";

        public const string DiscardButtonPropertyName = "DiscardButtonDisabled";
        
        private bool saveButtonDisabled;
        /// <summary>
        /// Replaced with a new AccountSettings for the active account on each save; it supplies the
        /// thumbnail and profile base folders used below.
        /// </summary>
        public AccountSettings accountSettings;

        /// <summary>
        /// Written as-is to the thumbnail file and stored as the new entry's thumbnail; when null,
        /// nothing is written or uploaded, but navigation still runs.
        /// </summary>
        public byte[] profileBitmap;

        /// <summary>
        /// Serves as the thumbnail file name, the file entry id and the navigation choice: equal to
        /// the active account goes to settings, anything else to group info.
        /// </summary>
        public string UserID;
        public bool SaveButtonDisabled
        {
            get => saveButtonDisabled;
            set => Set(SaveButtonPropertyName, ref saveButtonDisabled, value);
        }

        private bool discardButtonDisabled;
        public bool DiscardButtonDisabled
        {
            get => discardButtonDisabled;
            set => Set(DiscardButtonPropertyName, ref discardButtonDisabled, value);
        }

        private string cropImagePath;
        
        public CropImageViewModel()
        {
            // The synchronized dispatcher runs the actor on the creating thread's synchronization
            // context, so it can update this view model's bound properties.
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create(() => new CropImageViewActor (this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
 
            // Tell returns at once; state arrives later through the actor.
            Actor.Tell(CropImageViewActorCommands.LoadStateData);
        }
        
        private RelayCommand<string> saveImageCommand;
        public RelayCommand<string> SaveImageCommand 
        {
            get 
            { 
                // Built lazily on first access and cached, so bindings always get the same command
                // instance.
                return saveImageCommand
                        ?? (saveImageCommand = new RelayCommand<string>(
                            profilePath =>
                            {	
								ExecuteSaveImageCommand(profilePath);
                            }));
            }
        }
        private void ExecuteSaveImageCommand(string profilePath)
        {
            // Returns early if a busy scope is already open.
            if (IsBusy)
                return;

                try
                {
                    // Disabled before any work starts and not re-enabled here; the page is left at
                    // the end of this method anyway.
                    SaveButtonDisabled = true;
                    // A null or empty path skips all saving, but the navigation after the try
                    // block still happens.
                    if (!string.IsNullOrEmpty(profilePath))
                    {
                        var accountId = ActorSystemRefs.ActiveAccount;
                        accountSettings = new AccountSettings(accountId);
                        if (profileBitmap != null)
                        {

                            // With no UserID the thumbnail file is skipped, but the database
                            // lookup below still runs with that id.
                            if (!string.IsNullOrEmpty(UserID))
                                File.WriteAllBytes(Path.Combine(accountSettings.ProfileThumbNailBasePath, UserID + ".jpg"), profileBitmap);

                            try
                            {
                                var fileItem = RealmDatabase.CheckIfProfileItemExist(ActorSystemRefs.ActiveAccount, UserID);
                                // A new entry is needed only when no profile item exists for this
                                // user in the active account.
                                if (fileItem == null)
                                {
                                    var fileExtension = Path.GetExtension(profilePath);
                                    // For profilePath ".../crop.jpg" and account A: Name and
                                    // FilePath "crop.jpg", Extension ".jpg", RelativePath
                                    // "profiles/crop.jpg", Parent "/A/profiles/crop.jpg". The
                                    // status starts as Queued.
                                    fileItem = new FileItem()
                                    {
                                        FileId = UserID,
                                        CreatedTime = DateTimeOffset.Now,
                                        Name = Path.GetFileName(profilePath),
                                        Extension = fileExtension,
                                        RelativePath = "profiles/" +
                                                       Path.GetFileName(profilePath),
                                        Parent = "/" + accountId + "/profiles/" +
                                                 Path.GetFileName(profilePath),
                                        FilePath = Path.GetFileName(profilePath),
                                        MessageToken = null,
                                        Type = FileItemType.Profile,
                                        MessageType = MessageType.MsgFileText,
                                        Thumbnail = profileBitmap,
                                        FileTrackId = null,
                                        Status = FileStatus.Queued
                                    };
                                    var directoryExist = RealmDatabase.CheckIfDirectoryExist(accountId,
                                        fileItem.Parent, fileItem.FilePath);
                                    // The entry is stored only when the directory check finds
                                    // nothing, but the upload below is sent either way.
                                    if (!directoryExist)
                                    {
                                        RealmDatabase.AddFileItem(accountId, fileItem);
                                    }
                                    // The upload source is ProfileBasePath joined with the file
                                    // name only, not profilePath itself.
                                    ActorSystemRefs.AccountManager.Tell(new UploadFile(fileItem.FileId,
                                        Path.Combine(accountSettings.ProfileBasePath, fileItem.FilePath),
                                        fileItem.RelativePath, FileItemType.Profile));
                                }
                                else
                                {
                                    // For an existing entry, both the transfer history and the
                                    // file status are set back to Queued before the upload is
                                    // requested again.
                                    RealmDatabase.ChangeTransferHistoryStatus(accountId, fileItem.FileId,
                                        TransferStatus.Queued);
                                    ActorSystemRefs.AccountManager.Tell(new UpdateFileStatus(fileItem.FileId,
                                        FileStatus.Queued));
                                    ActorSystemRefs.AccountManager.Tell(new UploadFile(fileItem.FileId,
                                        Path.Combine(accountSettings.ProfileBasePath, fileItem.FilePath),
                                        fileItem.RelativePath,FileItemType.Profile));
                                }
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }
                }
                catch (Exception e)
                {

                }
                // Runs whether or not anything was saved. Any id other than the active account
                // opens group info with that id in group selection mode.
                if (UserID.Equals(ActorSystemRefs.ActiveAccount))
                    ActorSystemRefs.Navigation.NavigateTo(PageKeys.SettingsPage);
                else
                    ActorSystemRefs.Navigation.NavigateTo(PageKeys.GroupInfoPage, new object[] { UserID, SelectionMode.Group }, NavigationType.None);
        }
        
        private RelayCommand discardImageCommand;
        public RelayCommand DiscardImageCommand 
        {
            get 
            { 
                return discardImageCommand
                        ?? (discardImageCommand = new RelayCommand(
                            () =>
                            {
								ExecuteDiscardImageCommand();
                            }));
            }
        }
        private void ExecuteDiscardImageCommand()
        {
            // Discarding leaves the bitmap, files and database untouched and always returns to
            // settings.
            DiscardButtonDisabled = true;
            ActorSystemRefs.Navigation.NavigateTo(PageKeys.SettingsPage);

        }
        
        public override void OnAppearing()
        {
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {		
            base.OnDisappearing();
        }
    }
}
