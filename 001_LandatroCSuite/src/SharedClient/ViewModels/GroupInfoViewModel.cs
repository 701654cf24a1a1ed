/*
 * Backs the group or broadcast info page. Bindable properties hold the title, members, selections
 * and edit state. Each user action becomes a GroupInfoViewActorCommands message told to an actor
 * that this instance creates and hands itself to. A few members read RealmDatabase directly,
 * scoped to ActorSystemRefs.ActiveAccount. OnAppearing subscribes that actor to group-info updates
 * from the account manager and asks it to load state, and OnDisappearing ends the subscription, so
 * the two must stay paired. Values such as FriendId and NewGroupName are assigned before the
 * matching message is told, because the messages themselves carry no data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.Core;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// View model for the group info page.
    /// </summary>
    public class GroupInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Name raised when GroupOrBroadcastAction changes. Its text matches the property's own
        /// name, so string-based listeners and bindings see the same name.
        /// </summary>
        public const string GroupOrBroadcastActionType = "GroupOrBroadcastAction";
        string groupOrBroadcastAction;
        SelectionMode mode;
        string grouptitle;
        /// <summary>
        /// Replaced only as a whole through Friends. Being a List, adding or removing items in
        /// place raises no change notification.
        /// </summary>
        List<string> friends;
        bool isMuteEnabled;
        string groupId;
        string friendId;
        Errors response;
        ChangesType actionType;

        /// <summary>
        /// Notification name used by IsUserProfileChanged. It matches the property name, so string
        /// listeners and bindings agree.
        /// </summary>
        public const string UserProfileChangeAction = "IsUserProfileChanged";
        bool userProfileChanged;

        public GroupInfoViewModel()
        {
            grouptitle = string.Empty;
            friends = new List<string>();

            // Response starts as Errors.IncorrectResponse rather than the enum's default value,
            // and keeps it until something assigns Response.
            response = Errors.IncorrectResponse;

            _groupFriends = new ObservableCollection<Friend>();
            _selectedgroupParticipants = new List<Friend>();             
            // Deleting is enabled from the start. Apart from this line, only the IsDeleteEnabled
            // setter changes the backing field.
            _isDeleteEnabled = true;

            // The synchronized dispatcher runs the actor on the synchronization context that is
            // current when this constructor runs, so the view model must be created on the thread
            // that should handle the actor's messages.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new GroupInfoViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }
        public string GroupOrBroadcastAction
        {
            get { return groupOrBroadcastAction; }
            set { Set(GroupOrBroadcastActionType, ref groupOrBroadcastAction, value); }
        }
        public SelectionMode Mode
        {
            get { return mode; }
            set { Set(() => Mode, ref mode, value); }
        }
        public string GroupTitle
        {
            get { return grouptitle; }
            set { Set(() => GroupTitle, ref grouptitle, value); }
        }
        public List<string> Friends
        {
            get { return friends; }
            set { Set(() => Friends, ref friends, value); }
        }
        public bool IsMuteEnabled
        {
            get { return isMuteEnabled; }
            set { Set(() => IsMuteEnabled, ref isMuteEnabled, value); }
        }
        public string  GroupId
        {
            get { return groupId; }
            set { Set(() => GroupId, ref groupId, value); }
        }

        public string FriendId
        { 
            get { return friendId; }
            set { Set(() => FriendId, ref friendId, value); } 
        }
        /// <summary>
        /// Assigns and raises PropertyChanged on every write, even when the value is unchanged, so
        /// a repeated identical result still reaches listeners.
        /// </summary>
        public Errors Response
        {
            get { return response; }
            set 
            { 
                response = value;
                RaisePropertyChanged(() => Response);       
            }
        }

        public ChangesType ActionType
        {
            get { return actionType; }
            set { Set(() => ActionType, ref actionType, value); }        
        }

        /// <summary>
        /// Raises under UserProfileChangeAction on every assignment, including true after true, so
        /// each change signal is delivered.
        /// </summary>
        public bool IsUserProfileChanged
        {
            get { return userProfileChanged; }
            set 
            {
                userProfileChanged = value;
                RaisePropertyChanged(UserProfileChangeAction); 
            }        
        }

        public const string SaveEnabledPropertyName = "SaveEnabled";
        bool _saveEnabled = false;
        /// <summary>
        /// Set by CheckSaveEnabled each time EditGroupName changes. The setter is also public and
        /// raises on every write.
        /// </summary>
        public bool SaveEnabled
        {
            get { return _saveEnabled; }
            set
            {
                _saveEnabled = value;
                RaisePropertyChanged(SaveEnabledPropertyName);
            }
        }

        string _editGroupName;
        /// <summary>
        /// Every assignment re-evaluates SaveEnabled, so the save state follows the text being
        /// edited.
        /// </summary>
        public string EditGroupName
        {
            get { return _editGroupName; }
            set
            {
                _editGroupName = value;
                RaisePropertyChanged(() => EditGroupName);
                CheckSaveEnabled();
            }
        }

        ObservableCollection<Friend> _groupFriends;
        /// <summary>
        /// As an ObservableCollection, item adds and removes reach bindings without reassigning.
        /// Assigning a new collection also raises GroupFriends.
        /// </summary>
        public ObservableCollection<Friend> GroupFriends
        {
            get => _groupFriends;            
            set
            {
                Set(() => GroupFriends, ref _groupFriends, value);
            }
        }

        List<Friend> _selectedgroupParticipants;
        /// <summary>
        /// Only replacing the whole list raises a notification; changing its items in place does
        /// not.
        /// </summary>
        public List<Friend> SelectedGroupParticipants
        {
            get => _selectedgroupParticipants;
            set
            {
                Set(() => SelectedGroupParticipants, ref _selectedgroupParticipants, value);
            }
        }

        bool _isDeleteEnabled;
        public bool IsDeleteEnabled
        {
            get
            {
                return _isDeleteEnabled;
            }

            set
            {
                _isDeleteEnabled = value;
                RaisePropertyChanged(() => IsDeleteEnabled);
            }
        }

        bool isGroupDeleted;
        /// <summary>
        /// Not cached between reads: each get looks up the record for groupId and the active
        /// account in RealmDatabase and copies its IsGroupDeleted flag into the backing field. If
        /// no record is found, the last value read is returned, which is false before any
        /// successful lookup. No change notification is raised, so bindings only see a new value
        /// when they read again.
        /// </summary>
        public bool IsGroupDeleted 
        { 
            get
            {                
                var groupfriend = RealmDatabase.GetFriend(groupId,ActorSystemRefs.ActiveAccount);
                if (groupfriend != null)
                {
                    isGroupDeleted = groupfriend.IsGroupDeleted;
                }
                return isGroupDeleted;
            }
        }

        public const string CheckDataUpdatedPropertyName = "IsDataUpdated";
        bool _isDataUpdated = false;
        /// <summary>
        /// Raised on every write under CheckDataUpdatedPropertyName, even when the value is the
        /// same.
        /// </summary>
        public bool IsDataUpdated
        {
            get { return _isDataUpdated; }
            set
            {
                _isDataUpdated = value;
                RaisePropertyChanged(CheckDataUpdatedPropertyName);
            }
        }

        string _newGroupName;
        /// <summary>
        /// Filled by EditGroupNameCommand just before the EditGroupName message is told. The setter
        /// raises on every write.
        /// </summary>
        public string NewGroupName
        {
            get => _newGroupName;
            set {
                _newGroupName = value;
                RaisePropertyChanged(() => NewGroupName);
            }
        }

        #region Commands

        RelayCommand<List<Friend>> addfriendstogroupcommand;
        /// <summary>
        /// Gets the AddFriendsToGroup Command.
        /// </summary>
        public RelayCommand<List<Friend>> AddFriendsToGroupCommand
        {
            get
            {
                // Created on the first get and cached in the field, so every later read returns
                // the same command instance. The other commands below follow the same pattern.
                return addfriendstogroupcommand ?? (addfriendstogroupcommand = new RelayCommand<List<Friend>>(existedParticipants =>
                {
                    ExecuteAddFriendsToGroupCommandCommand(existedParticipants);
                }));
            }
        }

        private void ExecuteAddFriendsToGroupCommandCommand(List<Friend> existedParticipants)
        {
            Actor.Tell(GroupInfoViewActorCommands.AddGroupParticipants);
        }

        RelayCommand kickParticipantFromGroupCommand;

        /// <summary>
        /// Gets the KickParticipantFromGroup Command.
        /// </summary>
        public RelayCommand KickParticipantFromGroupCommand
        {
            get
            {
                return kickParticipantFromGroupCommand
                    ?? (kickParticipantFromGroupCommand = new RelayCommand(
                                          () =>
                                          {
                                              ExecuteKickParticipantFromGroupCommand();
                                          }));
            }
        }

        private void ExecuteKickParticipantFromGroupCommand()
        {
            // The message names no participant, so whatever the receiver acts on must come from
            // state it already holds or reads.
            Actor.Tell(GroupInfoViewActorCommands.KickGroupParticipant);
        }
	
        RelayCommand makeasorRemoveasGroupAdminCommand;
        /// <summary>
        /// Gets the MakeorRemoveGroupAdmin Command.
        /// </summary>
        public RelayCommand MakeorRemoveGroupAdminCommand
        {
            get
            {
                return makeasorRemoveasGroupAdminCommand
                    ?? (makeasorRemoveasGroupAdminCommand = new RelayCommand(
                                          () =>
                                          { 
                                              ExecuteMakeorRemoveAsGroupAdminCommand();
                                          }));
            }
        }

        private void ExecuteMakeorRemoveAsGroupAdminCommand()
        {
            // One message covers both making and removing an admin, and nothing here chooses
            // between the two.
            Actor.Tell(GroupInfoViewActorCommands.MakeorRemoveAsAdmin);
        }	

        RelayCommand<string> messagetoParticipantCommand;
        /// <summary>
        /// Gets the MessagetoParticipant Command.
        /// </summary>
        public RelayCommand<string> ChatUserCommand
        {
            get
            {
                return messagetoParticipantCommand
                    ?? (messagetoParticipantCommand = new RelayCommand<string>(frnd =>
                    {
                        ExecuteChatUserCommand(frnd);
                    }));
            }
        }

        /// <summary>
        /// The chosen id travels through FriendId rather than in the message, so it is set before
        /// MessageParticipant is told.
        /// </summary>
        private void ExecuteChatUserCommand(string _friendId)
        {
            FriendId = _friendId;
            Actor.Tell(GroupInfoViewActorCommands.MessageParticipant);
        }

        RelayCommand<string> callUserCommand;
        /// <summary>
        /// Gets the CallUser Command.
        /// </summary>
        public RelayCommand<string> CallUserCommand
        {
            get
            {
                return callUserCommand
                    ?? (callUserCommand = new RelayCommand<string>(frnd =>
                    {
                        ExecuteCallUserCommand(frnd);
                    }));
            }
        }

        /// <summary>
        /// Same pattern as ExecuteChatUserCommand: the id goes into FriendId, then CallParticipant
        /// is told.
        /// </summary>
        private void ExecuteCallUserCommand(string _friendId)
        {
            FriendId = _friendId;
            Actor.Tell(GroupInfoViewActorCommands.CallParticipant);
        }

        RelayCommand leavefromGroupCommand;
        /// <summary>
        /// Gets the LeavefromGroup Command.
        /// </summary>
        public RelayCommand LeaveFromGroupCommand
        {
            get
            {
                return leavefromGroupCommand
                    ?? (leavefromGroupCommand = new RelayCommand(
                                          () =>
                                          {
                                              ExecuteLeaveFromGroupCommand();
                                          }));
            }
        }

        private void ExecuteLeaveFromGroupCommand()
        {
            Actor.Tell(GroupInfoViewActorCommands.LeaveFromGroup);
        }

        /// <summary>
        /// Answers synchronously from RealmDatabase for the active account, without going through
        /// the actor, for any group and user pair the caller passes.
        /// </summary>
        public bool IsGroupAdmin(string groupId, string userId)
        {
           var result = RealmDatabase.IsGroupAdmin(ActorSystemRefs.ActiveAccount, groupId, userId);
           return result;
        }

        /// <summary>
        /// Reads the stored admin count of groupId for the active account directly from
        /// RealmDatabase.
        /// </summary>
        public int GetGroupAdminsCount(string groupId)
        {
            return RealmDatabase.GetGroupAdminsCount(ActorSystemRefs.ActiveAccount, groupId);
        }

        RelayCommand deleteGroupbyadminCommand;
        /// <summary>
        /// Gets the DeleteGroup Command.
        /// </summary>
        public RelayCommand DeleteGroupByAdminCommand
        {
            get
            {
                return deleteGroupbyadminCommand
                    ?? (deleteGroupbyadminCommand = new RelayCommand(
                                          () =>
                                          {
                                              ExecuteDeleteGroupByAdminCommand();
                                          }));
            }
        }

        /// <summary>
        /// Group deletion and broadcast deletion use separate messages, DeleteGroup here and
        /// DeleteBroadcast below.
        /// </summary>
        private void ExecuteDeleteGroupByAdminCommand()
        {
            Actor.Tell(GroupInfoViewActorCommands.DeleteGroup);
        }

        RelayCommand deleteBroadcastCommand;
        /// <summary>
        /// Gets the DeleteBroadcast Command.
        /// </summary>
        public RelayCommand DeleteBroadcastCommand
        {
            get
            {
                return deleteBroadcastCommand
                    ?? (deleteBroadcastCommand = new RelayCommand(
                                          () =>
                                          {
                                              ExecuteDeleteBroadcastCommand();
                                          }));
            }
        }

        private void ExecuteDeleteBroadcastCommand()
        {
            Actor.Tell(GroupInfoViewActorCommands.DeleteBroadcast);
        }

        RelayCommand removeBroadcastParticipaintCommand;
        /// <summary>
        /// Gets the RemoveBroadcastParticipaint Command.
        /// </summary>
        public RelayCommand RemoveBroadcastParticipaintCommand
        {
            get
            {
                return removeBroadcastParticipaintCommand
                    ?? (removeBroadcastParticipaintCommand = new RelayCommand(
                                          () =>
                                          {
                                              ExecuteRemoveBroadcastParticipaintCommand();
                                          }));
            }
        }

        private void ExecuteRemoveBroadcastParticipaintCommand()
        {
            Actor.Tell(GroupInfoViewActorCommands.RemoveBroadcastMember);
        }

        #endregion


        public override void OnAppearing()
        {
            // The actor is subscribed before it is asked to load state. Both happen on every
            // appearance, not once per instance.
            ActorSystemRefs.AccountManager.Tell(new SubscribeToGroupInfo(Actor));
            Actor.Tell(GroupInfoViewActorCommands.LoadStateData);
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            // Matches the subscription made in OnAppearing. The actor is not stopped, so the page
            // can appear again and resubscribe.
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromGroupInfo(Actor));
            base.OnDisappearing();
        }

        RelayCommand<string> profileFullViewCommand;
        public RelayCommand<string> ProfileFullViewCommand
        {
            get
            {
                return profileFullViewCommand
                    ?? (profileFullViewCommand = new RelayCommand<string>(friendId =>
                    {
                        ExecuteProfileFullViewCommand(friendId);
                    }));
            }
        }

        private void ExecuteProfileFullViewCommand(string friendId)
        {
            // Navigates directly without the actor, passing the friend id as the only page
            // argument.
            ActorSystemRefs.Navigation.NavigateTo("ProfileFullPage", new object[] { friendId }, NavigationType.None);
        }

        RelayCommand<string> profileRemoveViewCommand;
        /// <summary>
        /// Gets the UpdateGroupProfile Command.
        /// </summary>
        public RelayCommand<string> ProfileRemoveViewCommand
        {
            get
            {
                return profileRemoveViewCommand
                    ?? (profileRemoveViewCommand = new RelayCommand<string>(profilePath =>
                    {
                        ExecuteProfileRemoveViewCommand(profilePath);
                    }));
            }
        }

        private void ExecuteProfileRemoveViewCommand(string profilePath)
        {
            Actor.Tell(GroupInfoViewActorCommands.UpdateGroupProfile);
        }

        RelayCommand<string> editGroupNameCommand;

        /// <summary>
        /// Gets the EditGroupName Command.
        /// </summary>
        public RelayCommand<string> EditGroupNameCommand
        {
            get
            {
                return editGroupNameCommand
                    ?? (editGroupNameCommand = new RelayCommand<string>(newgroupname =>
                    {
                        ExecuteEditGroupNameCommand(newgroupname);
                    }));
            }
        }

        /// <summary>
        /// The message carries no name; the new name reaches the receiver only through
        /// NewGroupName, set first.
        /// </summary>
        private void ExecuteEditGroupNameCommand(string newgroupname)
        {
            NewGroupName = newgroupname;
            Actor.Tell(GroupInfoViewActorCommands.EditGroupName);
        }

        /// <summary>
        /// Enables save only when EditGroupName is non-empty, Title is non-empty and the two differ
        /// under string.Equals, which is case-sensitive. With Title "Team": "" gives false, "Team"
        /// gives false and "team" gives true. If Title is empty, every input gives false.
        /// </summary>
        private void CheckSaveEnabled()
        {
            if (string.IsNullOrEmpty(EditGroupName))
            {
                SaveEnabled = false;
                return;
            }
            if (!string.IsNullOrEmpty(Title) && !EditGroupName.Equals(Title))
            {
                SaveEnabled = true;
                return;
            }
            SaveEnabled = false;
        }
    }
}
