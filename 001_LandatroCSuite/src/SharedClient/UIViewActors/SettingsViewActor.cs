/*
 * Handles the settings screen's commands, mostly by forwarding messages to the account manager or
 * navigating. It reads statuses and devices from the local Realm store and keeps the user status
 * list in the view model in step with deletions. WipeData is the one multi-step path: it deletes
 * the device on the server, disconnects, erases local data, stops the actor system and returns to
 * the welcome page.
 */
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using System;
using System.Linq;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class SettingsViewActor : ReceiveActor
    {
        private readonly SettingsViewModel _viewModel;
        /// <summary>
        /// Created once in the constructor for the account active at that moment; WipeData and
        /// SwitchProtocolMode read from it.
        /// </summary>
        private readonly AccountSettings accountSettings;
        public SettingsViewActor(SettingsViewModel viewModel)
        {
            _viewModel = viewModel;
            accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            Ready();
        }
        private void Ready()
        {
            Receive<UploadFile>(message =>
            {
                // Uploads are passed to the account manager unchanged.
                ActorSystemRefs.AccountManager.Tell(message);
            });
            Receive<SettingsViewActorCommands>(async command =>
            {
                switch (command)
                {
                    case SettingsViewActorCommands.LoadStateData:
                        var statusList = RealmDatabase.GetUserDefaultStauses(ActorSystemRefs.ActiveAccount);
                        _viewModel.UserStatuses = statusList;
                        break;
                    case SettingsViewActorCommands.ShowDevices:
                        var devicesInfoList = RealmDatabase.GetDevicesInfoList(ActorSystemRefs.ActiveAccount);
                        // Opens the devices page only when at least one device is stored;
                        // otherwise the view model shows an error flag.
                        if (devicesInfoList != null && devicesInfoList.ToList().Count != 0)
                        {
                            ActorSystemRefs.Navigation.NavigateTo("DevicesInfoPage");
                        }
                        else
                        {
                            _viewModel.ShowNoDevicesError = true;
                        }
                        break;
                    case SettingsViewActorCommands.SecurityAndPrivacy:
                        ActorSystemRefs.Navigation.NavigateTo("SecurityAndPrivacyPage", new object[] { _viewModel });
                        break;
                    case SettingsViewActorCommands.DeleteShredmessagesdata:
                        // The cast requires ShredDateTime to hold a value; a null one makes it
                        // throw.
                        ActorSystemRefs.AccountManager.Tell(new DeleteShreddedMessages((DateTimeOffset)_viewModel.ShredDateTime));
                        break;
                    case SettingsViewActorCommands.UpdateUserStatus:
                        // The first selected status message becomes the shared one; with nothing
                        // selected it is null.
                        SharedUtils.UserStatusMessage = _viewModel.SelectedUserStatuses.Select(f => f.StatusMsg).FirstOrDefault();
                        ActorSystemRefs.AccountManager.Tell(new CustomUserStatus(ActorSystemRefs.ActiveAccount, _viewModel.SelectedUserStatuses, false));
                        break;
                    case SettingsViewActorCommands.DeleteUserStatus:
                        ActorSystemRefs.AccountManager.Tell(new CustomUserStatus(ActorSystemRefs.ActiveAccount, _viewModel.SelectedUserStatuses, true));
                        foreach (var selectedmsg in _viewModel.SelectedUserStatuses)
                        {
                            // Matches on message text, removing only the first local entry for
                            // each selected status.
                            var data = _viewModel.UserStatuses.Where(f => f.StatusMsg == selectedmsg.StatusMsg).FirstOrDefault();
                            if (data != null)
                            {
                                _viewModel.UserStatuses.Remove(data);
                            }
                        }
                        break;
                    case SettingsViewActorCommands.WipeData:
                        // Uses the device id from the account settings captured at construction.
                        var device = RealmDatabase.GetDeviceInfo(accountSettings.DeviceId, ActorSystemRefs.ActiveAccount);
                        if (device != null)
                        {   // Delete device on wipe data to server in forcefully
                            ActorSystemRefs.AccountManager.Tell(new SendDeviceDeleteRequest(device.DeviceId, ClientEventType.Force));
                        }
                        //After delete device we are cleaning device data
                        ActorSystemRefs.AccountManager.Tell(NetworkDisconnected.Instance);
                        // Files and tables for the active account are removed before the system
                        // shuts down.
                        RealmDatabase.DeleteAllUserFiles(ActorSystemRefs.ActiveAccount);
                        RealmDatabase.DeleteAllTablesData(ActorSystemRefs.ActiveAccount);
                        await ActorSystemRefs.System.Terminate();
                        // Cleared after termination so later code does not use the stopped system.
                        ActorSystemRefs.System = null;
                        // ClearStack drops earlier pages, and "WipeAction" is passed to the
                        // welcome page as its argument.
                        ActorSystemRefs.Navigation.NavigateTo("WelcomePage", new object[] { "WipeAction" }, NavigationType.ClearStack);
                        break;
                    case SettingsViewActorCommands.UpdateProfileStatus:
                        // The avatar is removed locally before the profile removal is announced
                        // for the owner.
                        RealmDatabase.UnsetAvatar(ActorSystemRefs.ActiveAccount);
                        ActorSystemRefs.AccountManager.Tell(new ProfileRemoved(ActorSystemRefs.ActiveAccount, Core.FriendType.Owner, true));
                        break;
                    case SettingsViewActorCommands.SwitchProtocolMode:
                        // The stored protocol mode setting is cast directly to ProtocolModeType.
                        ActorSystemRefs.AccountManager.Tell(new SwitchProtocolMode(ActorSystemRefs.ActiveAccount, (ProtocolModeType)accountSettings.SelectedProtocolMode));
                        break;
                }
            });
        }
    }
}
