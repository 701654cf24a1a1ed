/*
 * Backs the settings screen. Most commands hand work to a SettingsViewActor, created with this
 * view model on a synchronized dispatcher, as bare command values. When a command needs input, the
 * input is first stored in a public property such as ShredDateTime or SelectedUserStatuses, and
 * only then is the command told, so that order must be kept. Logout and the profile viewer
 * navigate directly, and profile upload sends an UploadFile message to the account manager. State
 * is reloaded each time the page appears.
 */
using Akka.Actor;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using Akka.Routing;

using System.IO;

using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Helpers;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Notification name used by the ShowNoDevicesError setter, so listeners can match the
        /// change by this constant.
        /// </summary>
        public const string OnShowNoDevicesError = "ShowNoDevicesError";
        private bool showNoDevicesError;
        public List<Message> Messages { get; private set; }
        private ObservableCollection<UserStatus> userStatuses;
        public ObservableCollection<UserStatus> UserStatuses
        {
            get => userStatuses;
            set { Set(() => UserStatuses, ref userStatuses, value); }
        }
        public bool ShowNoDevicesError
        {
            get => showNoDevicesError;
            set { Set(OnShowNoDevicesError, ref showNoDevicesError, value); }
        }
        public DateTime ShredDateTime { get; private set; }
        public string CustomuserStatus { get; private set; }
        public List<UserStatus> SelectedUserStatuses { get; private set; }

        public SettingsViewModel()
        {
            // Only the status collection is created here; the other list properties stay null
            // until something assigns them.
            userStatuses = new ObservableCollection<UserStatus>();
            // The synchronized dispatcher runs the actor on the constructing thread's
            // synchronization context, so it can update bound properties directly.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new SettingsViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        private RelayCommand showDevicesCommand;
        public RelayCommand ShowDevicesCommand
        {
            get
            {
                // Created lazily and cached, so bindings always get the same command instance; the
                // other commands below follow the same pattern.
                return showDevicesCommand ?? (showDevicesCommand = new RelayCommand(() => ExecuteShowDevicesCommand()));
            }
        }

        private void ExecuteShowDevicesCommand()
        {
            Actor.Tell(SettingsViewActorCommands.ShowDevices);
        }
        private RelayCommand wipeDataCommand;
        public RelayCommand WipeDataCommand
        {
            get
            {
                return wipeDataCommand ?? (wipeDataCommand = new RelayCommand(() => ExecuteWipeDataCommand()));
            }
        }
        private void ExecuteWipeDataCommand()
        {
            // Any exception thrown while telling the actor is caught and ignored, so this command
            // never passes an error back to the view.
            try
            {
                Actor.Tell(SettingsViewActorCommands.WipeData);
            }
            catch (Exception ex)
            {

            }
        }
        private RelayCommand switchProtocolModeCommand;
        public RelayCommand SwitchProtocolModeCommand
        {
            get
            {
                return switchProtocolModeCommand ?? (switchProtocolModeCommand = new RelayCommand(() => ExecuteSwitchProtocolModeCommand()));
            }
        }
        private void ExecuteSwitchProtocolModeCommand()
        {
            Actor.Tell(SettingsViewActorCommands.SwitchProtocolMode);
        }
        private RelayCommand logCommand;
        public RelayCommand LogCommand
        {
            get
            {
                return logCommand ?? (logCommand = new RelayCommand(() => ExecuteLogCommand()));
            }
        }
        private void ExecuteLogCommand()
        {
          
        }
        private RelayCommand securityPrivacyCommand;
        public RelayCommand SecurityPrivacyCommand
        {
            get
            {
                return securityPrivacyCommand ?? (securityPrivacyCommand = new RelayCommand(() => ExecuteSecurityPrivacyCommand()));
            }
        }
        private void ExecuteSecurityPrivacyCommand()
        {
            Actor.Tell(SettingsViewActorCommands.SecurityAndPrivacy);
        }
        private RelayCommand logoutcommand;
        public RelayCommand LogoutCommand
        {
            get
            {
                return logoutcommand ?? (logoutcommand = new RelayCommand(() => ExecuteLogOutCommand()));
            }
        }
        private void ExecuteLogOutCommand()
        {
            // Builds settings for the active account and sets IsLogoutOrRelogin on them. The
            // navigation then passes the "Logout" argument to the welcome page and clears the
            // navigation stack, so earlier signed-in pages cannot be returned to.
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            accountSettings.IsLogoutOrRelogin = true;
            ActorSystemRefs.Navigation.NavigateTo(nameof(Views.WelcomePage), new object[] { "Logout"}, NavigationType.ClearStack);
        }

        private RelayCommand<DateTime> deleteshredmessagescommand;
        public RelayCommand<DateTime> DeleteShredMessagesCommand
        {
            get
            {
                return deleteshredmessagescommand ?? (deleteshredmessagescommand = new RelayCommand<DateTime>((shredtime) => ExecuteDeleteShredMessagesCommand(shredtime)));
            }
        }
        private void ExecuteDeleteShredMessagesCommand(DateTime shredtime)
        {
            // The shred cut-off travels through ShredDateTime, not inside the message, so it must
            // be stored before the actor is told.
            ShredDateTime = shredtime;
            Actor.Tell(SettingsViewActorCommands.DeleteShredmessagesdata);
        }

        private RelayCommand<List<UserStatus>> updateuserstatuscommand;
        public RelayCommand<List<UserStatus>> UpdateUserStatusCommand
        {
            get
            {
                return updateuserstatuscommand ?? (updateuserstatuscommand= new RelayCommand<List<UserStatus>>((userstatus) => ExecuteUpdateUserStatusCommand(userstatus)));
            }
        }
        private void ExecuteUpdateUserStatusCommand(List<UserStatus> userStatus)
        {
            // Unlike the delete path, there is no empty check here, so an empty list is still
            // stored and the update is still sent.
            SelectedUserStatuses = userStatus;
            Actor.Tell(SettingsViewActorCommands.UpdateUserStatus);
        }

        private RelayCommand<List<UserStatus>> deleteuserstatuscommand;
        public RelayCommand<List<UserStatus>> DeleteUserStatusCommand
        {
            get
            {
                return deleteuserstatuscommand ?? (deleteuserstatuscommand = new RelayCommand<List<UserStatus>>((userstatus) => ExecuteDeleteUserStatusCommand(userstatus)));
            }
        }
        private void ExecuteDeleteUserStatusCommand(List<UserStatus> userStatuses)
        {
            // An empty list sends nothing and leaves SelectedUserStatuses as it was. A null list
            // throws from the Count() extension.
            if(userStatuses.Count()>0)
            {
                SelectedUserStatuses = userStatuses;
                Actor.Tell(SettingsViewActorCommands.DeleteUserStatus);
            }
           
        }


        private RelayCommand<string> profileUploadCommand;
        public RelayCommand<string> ProfileUploadCommand
        {
            get
            {
                return profileUploadCommand ?? (profileUploadCommand = new RelayCommand<string>((filePath) => ExecuteProfileUploadCommand(filePath)));
            }
        }

        private void ExecuteProfileUploadCommand(string filePath)
        {
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

            // The command argument is used as the file id for the lookup. The upload message
            // carries that id, the item's path combined with the account's profile base path, and
            // the item's relative path, tagged as a profile file.
            var fileItem = RealmDatabase.GetFileItemFromFileId(ActorSystemRefs.ActiveAccount, filePath);
            string absPath = Path.Combine(accountSettings.ProfileBasePath, fileItem.FilePath);
            ActorSystemRefs.AccountManager.Tell(new UploadFile(filePath, (Path.Combine(accountSettings.ProfileBasePath, fileItem.FilePath)), fileItem.RelativePath, FileItemType.Profile));
        }
        public override void OnAppearing()
        {
            // Load is requested before the base hook runs and on every appearance, so the screen
            // is refreshed each time it is shown.
            Actor.Tell(SettingsViewActorCommands.LoadStateData);
            base.OnAppearing();
        }

        private RelayCommand<string> profileFullViewCommand;
        public RelayCommand<string> ProfileFullViewCommand
        {
            get
            {
                return profileFullViewCommand ?? (profileFullViewCommand = new RelayCommand<string>((path) => ExecuteProfileFullViewCommand(path)));
            }
        }

        private void ExecuteProfileFullViewCommand(string profilePath)
        {
            // The path is passed as the only navigation argument. Unlike logout, this does not
            // request ClearStack.
            ActorSystemRefs.Navigation.NavigateTo(nameof(Views.ProfileFullPage), new object[] { profilePath }, NavigationType.None);
        }

        private RelayCommand<string> profileRemoveViewCommand;
        public RelayCommand<string> ProfileRemoveViewCommand
        {
            get
            {
                return profileRemoveViewCommand ?? (profileRemoveViewCommand = new RelayCommand<string>((profilePath) => ExecuteProfileRemoveViewCommand(profilePath)));
            }
        }

        private void ExecuteProfileRemoveViewCommand(string profilePath)
        {
            // Returns without sending anything while IsBusy is true, so repeated taps during a
            // busy period do not queue extra status updates.
            if (IsBusy)
            {
                return;
            }

            // Tell only queues the message, so the busy scope covers the send itself, not the
            // actor's processing of it.
            using (BusyContext())
            {
                Actor.Tell(SettingsViewActorCommands.UpdateProfileStatus);
            }
             
        }


        public override void OnDisappearing()
        {
            // No actor message is sent when this page leaves; only the base hook runs.
            base.OnDisappearing();
        }
    }
}
