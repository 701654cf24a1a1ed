/*
 * Drives the dashboard screen. It holds bindable state for connection status, account deletion and
 * shared content, and forwards user actions to a DashboardViewActor created in the constructor.
 * The create-title command stores the chosen SelectedFriends and sends a group or broadcast
 * request. ExecuteGroupCreation and ExecuteBroadcastCreation then read SelectedFriends.Title, so
 * the command has to run before either of them. OnAppearing subscribes the actor to group info and
 * connection updates through the account manager. OnDisappearing only removes the group info
 * subscription.
 */
using System;
using System.Collections.Generic;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class DashboardViewModel : BaseViewModel
    {
        public RecentsViewModel RecentsViewModel { get; private set; }

        /// <summary>
        /// Assigned by the create-title command and read by both creation handlers for their
        /// titles, so it must be non-null by the time a response is handled.
        /// </summary>
        public SelectedFriends SelectedFriends { get; set; }

        private bool isConnected;
        /// <summary>
        /// This setter raises PropertyChanged even when the value does not change, unlike the
        /// Set-based properties below, which stay silent on an equal value.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
                RaisePropertyChanged(() => IsConnected);
            }
        }

        private bool isAccountDeleted;
        public bool IsAccountDeleted
        {
            get
            {
                return isAccountDeleted;
            }
            set
            {
                isAccountDeleted = value;
                RaisePropertyChanged(() => IsAccountDeleted);
            }
        }

        private string deleteModeNextAccountId;

        public string DeleteModeNextAccountId
        {
            get => deleteModeNextAccountId;
            set => Set("DeleteModeNextAccountId", ref deleteModeNextAccountId, value);
        }

        private string selectedAccountId;

        public string SelectedAccountId
        {
            get => selectedAccountId;
            set => Set("SelectedAccountId", ref selectedAccountId, value);
        }

        private string deviceDeletionErrorMsg;

        public string DeviceDeletionErrorMsg
        {
            get => deviceDeletionErrorMsg;
            set => Set("DeviceDeletionErrorMsg", ref deviceDeletionErrorMsg, value);
        }

        private MessageType _sharedContentMsgType;

        public MessageType SharedContentMsgType
        {
            get { return _sharedContentMsgType; }
            set { Set("SharedContentMsgType", ref _sharedContentMsgType, value); }
        }

        private string _sharedContent;

        public string SharedContent
        {
            get { return _sharedContent; }
            set { Set("SharedContent", ref _sharedContent, value); }
        }

        public DashboardViewModel()
        {
            // Assigned to the field directly, so no change notification is raised during
            // construction.
            _sharedContent = string.Empty;

            // The synchronized dispatcher makes the actor run on the creating thread's
            // synchronization context, so it can safely update this view model.
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create(() => new DashboardViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(DashboardViewActorCommands.LoadStateData);
        }

        private RelayCommand<SelectionMode> startNavigateCommand;
        public RelayCommand<SelectionMode> StartNavigateCommand
        {
            get
            {
                return startNavigateCommand ?? (startNavigateCommand = new RelayCommand<SelectionMode>(
                           (mode) =>
                           {
                               ExecuteStartNavigateCommand(mode);
                           }));
            }
        }

        private void ExecuteStartNavigateCommand(SelectionMode mode)
        {
            // Ignores the command while a busy scope is open.
            if (IsBusy)
            {
                return;
            }

            // Tell returns immediately, so the busy scope only covers sending the message, not the
            // actor's handling of it.
            using (BusyContext())
            {
                Actor.Tell(new SelectFriendsCommand(mode));
            }
        }

        private RelayCommand deleteCurrentAccount;
        public RelayCommand DeleteCurrentAccountCommand
        {
            get
            {
                return deleteCurrentAccount ?? (deleteCurrentAccount = new RelayCommand(
                           () =>
                           {
                               ExecuteDeleteCurrentAccount();
                           }));
            }
        }

        private void ExecuteDeleteCurrentAccount()
        {
            if (IsBusy)
            {
                return;
            }

            using (BusyContext())
            {
                // The deletion itself is handled by the actor; this only asks for it.
                Actor.Tell(DashboardViewActorCommands.DeleteAccount);
            }
        }

        private RelayCommand<SelectedFriends> createTitleCommand;

        public RelayCommand<SelectedFriends> CreateTitleCommand
        {
            get
            {
                return createTitleCommand ?? (createTitleCommand = new RelayCommand<SelectedFriends>(
                           (selFriends) =>
                           {
                               ExecuteCreateTitleCommand(selFriends);
                           }));
            }
        }

        private void ExecuteCreateTitleCommand(SelectedFriends selectedFriends)
        {
            if (IsBusy)
            {
                return;
            }

            using (BusyContext())
            {
                try
                {
                    // A null selection does nothing.
                    if (selectedFriends != null)
                    {
                        SelectedFriends = selectedFriends;
                        // The selected items are also published through
                        // SharedUtils.SelectedFriendItems for code outside this class.
                        SharedUtils.SelectedFriendItems = selectedFriends.Items;
                        // Friend ids are collected in the order of the selected items.
                        List<string> Ids = new List<string>();
                        foreach (var item in selectedFriends.Items)
                        {
                            Ids.Add(item.FriendId);
                        }

                        // Only Group and Broadcast modes send a request; any other mode just
                        // stores the selection.
                        if (selectedFriends.Mode == SelectionMode.Group)
                        {
                            CreateGroupRequest createGroupRequest = new CreateGroupRequest(Ids, selectedFriends.Title, "");
                            Actor.Tell(createGroupRequest);
                        }
                        else if (selectedFriends.Mode == SelectionMode.Broadcast)
                        {
                            // Re-subscribes the actor to group info and connection updates before
                            // the broadcast request; ExecuteBroadcastCreation later calls
                            // OnDisappearing to drop the group info subscription.
                            OnAppearing();
                            CreateBroadcastRequest createBroadcastRequest = new CreateBroadcastRequest(Ids, selectedFriends.Title, "");
                            Actor.Tell(createBroadcastRequest);
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
        }

        /// <summary>
        /// Builds a local "You created group &lt;Title&gt;" message with new GUIDs, saves it, adds
        /// a recents entry, and then tells the actor to view the new group as a single friend.
        /// </summary>
        public void ExecuteGroupCreation(GroupCreationResponse response)
        {
            var message = new Landatro.CSuite.SharedClient.Messages.Message(Guid.NewGuid().ToString(), response.GroupId, ActorSystemRefs.ActiveAccount, "You created group " + SelectedFriends.Title, MessageType.MsgCreateGroup, DateTimeOffset.UtcNow, Guid.NewGuid().ToString(), 0, false, null, response.GroupId, MessageStatus.Unsent);
            Actor.Tell(new SaveMessage(message));
            Actor.Tell(new SaveRecents(response.GroupId.ToString(), SelectedFriends.Title,
                message.Text, RecentActivityType.AddedToGroup,
                message.CreatedAt, false, message.Type));
            Actor.Tell(new SelectedFriends(new List<SelectedFriendInfo>()
            {
                new SelectedFriendInfo(response.GroupId, FriendType.Single)
            }, SelectionMode.ViewFriend, SelectedFriends.Title));
        }

        public void ExecuteBroadcastCreation(GroupCreationResponse response)
        {
            // Same flow as group creation, but the text says "broadcast" and the argument that
            // carries the group id in the group message is null here.
            var message = new Landatro.CSuite.SharedClient.Messages.Message(Guid.NewGuid().ToString(), response.GroupId, ActorSystemRefs.ActiveAccount, "You created broadcast " + SelectedFriends.Title, MessageType.MsgCreateGroup, DateTimeOffset.UtcNow, Guid.NewGuid().ToString(), 0, false, null, null, MessageStatus.Unsent);
            Actor.Tell(new SaveMessage(message));
            Actor.Tell(new SaveRecents(response.GroupId, SelectedFriends.Title, message.Text,
                RecentActivityType.AddedToGroup, message.CreatedAt, false, message.Type));
            Actor.Tell(new SelectedFriends(new List<SelectedFriendInfo>()
            {
                new SelectedFriendInfo(response.GroupId, FriendType.Single)
            }, SelectionMode.ViewFriend, SelectedFriends.Title));
            // Closes the group info subscription opened in the broadcast branch of the
            // create-title command.
            OnDisappearing();
        }

        public void NavigateTo(SelectionMode mode)
        {
            // The actor reference is passed to the friends page so its selection can come back to
            // this view model; no member list goes with it (the page reads a third entry in the
            // group call and start chat modes).
            ActorSystemRefs.Navigation.NavigateTo(PageKeys.FriendsPage, new object[] { Actor, mode, null }, NavigationType.None);
        }

        public override void OnAppearing()
        {
            // Passing this view model's actor makes group info and connection updates reach
            // DashboardViewActor.
            ActorSystemRefs.AccountManager.Tell(new SubscribeToGroupInfo(Actor));
            ActorSystemRefs.AccountManager.Tell(new SubscribeToConnection(Actor));
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            // Only group info is unsubscribed; the connection subscription from OnAppearing stays
            // in place.
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromGroupInfo(Actor));
            base.OnDisappearing();
        }
    }
}
