/*
 * Runs a group or broadcast info screen as an Akka actor. It fills and edits the bound
 * GroupInfoViewModel from the local Realm store, and turns the screen's commands into messages for
 * the account manager, the VoIP call manager or navigation. Commands arrive as
 * GroupInfoViewActorCommands values and act on the view model's GroupId and its current selection.
 * Results come back later as UpdateGroupInfo, BroadcastAction, EditGroupName or profile-update
 * messages, which patch GroupFriends in place. LoadStateData is expected to run first, because
 * several handlers use GroupFriends directly.
 */
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Models;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;
using System.Collections.ObjectModel;
using Landatro.CSuite.SharedClient.Messages;
using System;
using Realms;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class GroupInfoViewActor : ReceiveActor
    {
        /// <summary>
        /// Shared with the page; this actor writes it from inside its message handlers, and the
        /// page reads the same instance.
        /// </summary>
        private readonly GroupInfoViewModel _viewModel;
        /// <summary>
        /// Scratch collection, rebuilt on every LoadStateData before it is sorted into
        /// GroupFriends.
        /// </summary>
        private ObservableCollection<Friend> friendobj;
        /// <summary>
        /// Built for the active account and supplies the Email for the "You" row and the DeviceId
        /// sent with each request.
        /// </summary>
        readonly AccountSettings accountsettings;
        readonly string accountId;
        List<Friend> _existedFriends;
        /// <summary>
        /// Rebuilt from scratch on each kick or friend selection, so ids from an earlier action
        /// never carry over.
        /// </summary>
        List<string> newSelectedfriends;
        /// <summary>
        /// Reassigned to a new object each time an admin change is requested.
        /// </summary>
        Core.Entities.GroupChatParticipant groupChatParticipant;
        public GroupInfoViewActor(GroupInfoViewModel viewModel)
        {
            _viewModel = viewModel;
            // Read once, so every query and request from this actor is made for the account active
            // when it was created.
            accountId = ActorSystemRefs.ActiveAccount;
            accountsettings = new AccountSettings(accountId);
            // Registers every handler up front; Akka dispatches each incoming message to the first
            // Receive whose type matches.
            Ready();
        }

        private void Ready()
        {
            Receive<GroupInfoViewActorCommands>(message =>
            {
                switch (message)
                {
                    case GroupInfoViewActorCommands.LoadStateData:

                        friendobj = new ObservableCollection<Friend>();
                        // Participants of this group and the account's friends are both read from
                        // the local store; nothing is fetched from a server here.
                        ObservableCollection<GroupParticipants> dbItems = RealmDatabase.GetGroupParticipants(accountId, _viewModel.GroupId);
                        var friends = RealmDatabase.GetFriends(accountId);
                        _existedFriends = friends.ToList();
                        // If either lookup returns null, GroupFriends keeps its previous value.
                        if (dbItems != null && friends != null)
                        {
                            // Each participant is matched against every friend by id, so a
                            // participant missing from the local friend list gets no row. The cost
                            // grows with participants times friends.
                            foreach (var groupParticipants in dbItems)
                            {
                                foreach (var friend in friends)
                                {
                                    if (groupParticipants.FriendId.Equals(friend.UserId))
                                    {
                                        // The account's own row appears only when its id is also
                                        // among the friends. It is shown as a new "You" entry
                                        // carrying the account email instead of the stored friend.
                                        if (groupParticipants.FriendId.Equals(accountId))
                                        {
                                            Friend me = new Friend()
                                            {
                                                UserId = friend.UserId,
                                                DisplayName = "You",
                                                Email = accountsettings.Email
                                            };
                                            friendobj.Add(me);
                                        }
                                        else
                                        {
                                            friendobj.Add(friend);
                                        }
                                    }
                                }
                            }
                            // Rows are sorted by DisplayName, for example Bob, Ann, You gives Ann,
                            // Bob, You. A new collection replaces the old one rather than being
                            // updated in place.
                            _viewModel.GroupFriends = new ObservableCollection<Friend>(friendobj.OrderBy(v => v.DisplayName).ToList());
                        }
                        break;
                    case GroupInfoViewActorCommands.AddGroupParticipants:
                        // Self travels with the request so the friends page can reply with a
                        // SelectedFriends message, which the handler below turns into an
                        // AddParticipant request. The current members go along as a list.
                        if (_viewModel.GroupFriends != null && _viewModel.GroupFriends.Count > 0)
                            ActorSystemRefs.Navigation.NavigateTo("FriendsPage", new object[] { Self, SelectionMode.AddGroupContacts, _viewModel.GroupFriends.ToList() });
                        break;
                    case GroupInfoViewActorCommands.KickGroupParticipant:
                        if (_viewModel.SelectedGroupParticipants != null)
                        {
                            // Only user ids are sent. The local list is not changed here; removals
                            // arrive later as an UpdateGroupInfo with ChangesType.Remove.
                            newSelectedfriends = new List<string>();
                            foreach (var item in _viewModel.SelectedGroupParticipants)
                            {
                                newSelectedfriends.Add(item.UserId);
                            }
                            ActorSystemRefs.AccountManager.Tell(new KickParticipants(_viewModel.GroupId, accountId, accountsettings.DeviceId, newSelectedfriends));
                        }
                        break;
                    case GroupInfoViewActorCommands.MakeorRemoveAsAdmin:
                        groupChatParticipant = new Core.Entities.GroupChatParticipant();
                        if (_viewModel.SelectedGroupParticipants != null)
                        {
                            // The admin flag is set to the inverse of what the store holds, so an
                            // admin is demoted and anyone else is promoted. One object is filled
                            // on each pass, so after the loop it holds the values of the last
                            // participant visited.
                            foreach (var item in _viewModel.SelectedGroupParticipants)
                            {
                                groupChatParticipant.UserId = item.UserId;
                                groupChatParticipant.Name = item.DisplayName;
                                if (RealmDatabase.IsGroupAdmin(accountId, _viewModel.GroupId, item.UserId))
                                {
                                    groupChatParticipant.IsAdmin = false;
                                }
                                else
                                {
                                    groupChatParticipant.IsAdmin = true;
                                }
                            }
                        }
                        ActorSystemRefs.AccountManager.Tell(new MakeOrRemoveAsGroupAdminMessage(_viewModel.GroupId, accountId, accountsettings.DeviceId, groupChatParticipant));
                        break;
                    case GroupInfoViewActorCommands.MessageParticipant:
                        // FriendId is the single participant the page acted on, not the
                        // multi-selection.
                        ActorSystemRefs.Navigation.NavigateTo("ConversationPage", new object[] { _viewModel.FriendId });
                        break;
                    case GroupInfoViewActorCommands.CallParticipant:
                        // The friend is read from the store for its display name and dialing
                        // number; if it is not there, no call is placed.
                        Friend friend1 = RealmDatabase.GetFriend(_viewModel.FriendId, accountId);
                        if (friend1 != null)
                        {
                            // The same generated id goes to the dialing page and to MakeCall,
                            // which ties that page to this call attempt.
                            string lcid = Guid.NewGuid().ToString();
                            // The dialing page is opened modally before the call request is sent.
                            ActorSystemRefs.Navigation.NavigateTo("DialingPage", new object[] { new List<string> { _viewModel.FriendId }, friend1.DisplayName, lcid, VoiceCallType.Direct }, NavigationType.Modally);
                            ActorSystemRefs.VoipCallManagerActor.Tell(new MakeCall(new List<string> { _viewModel.FriendId }, friend1.DisplayName, false, VoiceCallType.Direct, friend1.DialingNumber,"", lcid, accountId,""));
                        }
                        break;
                    case GroupInfoViewActorCommands.LeaveFromGroup:
                        string userId = accountId;
                        // userId is the account itself, so this checks whether the user who is
                        // leaving is an admin.
                        bool isGroupAdmin = RealmDatabase.IsGroupAdmin(accountId, _viewModel.GroupId, userId);
                        if (isGroupAdmin)
                        {
                            var count = RealmDatabase.GetGroupAdminsCount(userId, _viewModel.GroupId);
                            // With at most one admin, this user is the last admin, so another
                            // participant is promoted before the user leaves. The handover happens
                            // only when a selection exists.
                            if (count <= 1)
                            {
                                if (_viewModel.SelectedGroupParticipants != null)
                                {
                                    var groupParticipantsList = RealmDatabase.GetInstance(accountId).All<GroupParticipants>();
                                    // Takes the first participant of this group, in store order,
                                    // that is not flagged admin. If every participant is an admin,
                                    // nobody is promoted. Only the id and flag are set; Name stays
                                    // empty.
                                    GroupParticipants item = groupParticipantsList.Where(f => f.GroupId == _viewModel.GroupId && f.IsAdmin != true).FirstOrDefault();
                                    if (item != null)
                                    {
                                        groupChatParticipant = new Core.Entities.GroupChatParticipant();
                                        groupChatParticipant.UserId = item.FriendId;
                                        groupChatParticipant.IsAdmin = true;
                                        ActorSystemRefs.AccountManager.Tell(new MakeOrRemoveAsGroupAdminMessage(_viewModel.GroupId, accountId, accountsettings.DeviceId, groupChatParticipant));
                                    }
                                }
                            }
                        }
                        // Sent whether or not a promotion happened. Because both messages go from
                        // this actor to the same account manager through Tell, Akka delivers the
                        // promotion before the leave.
                        ActorSystemRefs.AccountManager.Tell(new LeaveGroup(_viewModel.GroupId, userId, accountsettings.DeviceId, false));
                        break;
                    case GroupInfoViewActorCommands.DeleteGroup:
                        ActorSystemRefs.AccountManager.Tell(new RemoveGroup(accountId, accountsettings.DeviceId, _viewModel.GroupId));
                        break;
                    case GroupInfoViewActorCommands.DeleteBroadcast:
                        // The broadcast's recent-activity entry is removed first, and a clone of
                        // the stored item is sent rather than the object read from the store.
                        List<RecentActivity> selectedRecents = new List<RecentActivity>();
                        var recent = RealmDatabase.GetSelectedRecentActivityItems(accountId, _viewModel.GroupId);
                        if (recent != null)
                        {
                            selectedRecents.Add(recent.Clone());
                            ActorSystemRefs.AccountManager.Tell(new DeleteRecents(selectedRecents));
                        }
                        // Deletion of the broadcast is requested even when no recent-activity
                        // entry exists.
                        ActorSystemRefs.AccountManager.Tell(new BroadcastAction(_viewModel.GroupId, BroadcastActionType.DeleteBroadcast));
                        break;
                    case GroupInfoViewActorCommands.RemoveBroadcastMember:
                        // Acts only on the first selected participant, so at least one must be
                        // selected. The row is removed from the list right away, while a group
                        // kick waits for UpdateGroupInfo. SingleOrDefault throws if two rows share
                        // the id.
                        var member = _viewModel.GroupFriends.Where(x => x.UserId == _viewModel.SelectedGroupParticipants[0].UserId).SingleOrDefault();
                        if (member != null)
                        {
                            _viewModel.GroupFriends.Remove(member);
                        }
                        List<string> users = new List<string>
                        {
                            _viewModel.SelectedGroupParticipants[0].UserId
                        };
                        ActorSystemRefs.AccountManager.Tell(new BroadcastAction(_viewModel.GroupId, BroadcastActionType.Remove, users));
                        break;
                    case GroupInfoViewActorCommands.UpdateGroupProfile:
                        // The stored avatar is cleared locally first; the account manager is then
                        // told that the group's profile picture was removed.
                        RealmDatabase.UnsetAvatar(_viewModel.GroupId);
                        ActorSystemRefs.AccountManager.Tell(new ProfileRemoved(_viewModel.GroupId, Core.FriendType.Group, true));
                        break;
                    case GroupInfoViewActorCommands.EditGroupName:
                        // Only the request is sent; NewGroupName on the view model changes when an
                        // EditGroupName message comes back.
                        ActorSystemRefs.AccountManager.Tell(new EditGroupName(_viewModel.GroupId, _viewModel.NewGroupName, accountsettings.DeviceId, string.Empty, ActorSystemRefs.ActiveAccount));
                        break;
                }
            });

            // The reply from the friends page opened by AddGroupParticipants or broadcast
            // creation.
            Receive<SelectedFriends>(message =>
            {
                if (message != null)
                {
                    newSelectedfriends = new List<string>();
                    foreach (var item in message.Items)
                    {
                        newSelectedfriends.Add(item.FriendId);
                    }
                    // The raw selection is also stored on a shared SharedUtils member, so other
                    // code can read it after this handler finishes.
                    SharedUtils.SelectedFriendItems = message.Items;
                    // The view model's mode decides the request: broadcast members or group
                    // participants. Any other mode only records the selection.
                    switch (_viewModel.Mode)
                    {
                        case SelectionMode.CreateBroadcast:
                            ActorSystemRefs.AccountManager.Tell(new BroadcastAction(_viewModel.GroupId, BroadcastActionType.Add, newSelectedfriends));
                            break;
                        case SelectionMode.AddGroupContacts:
                            ActorSystemRefs.AccountManager.Tell(new AddParticipant(_viewModel.GroupId, accountId, accountsettings.DeviceId, newSelectedfriends));
                            break;
                    }

                }
            });

            Receive<UpdateGroupInfo>(message =>
            {
                // Updates for other groups are ignored. For a matching group, the action type, ids
                // and response are copied before the loop, so the page sees them even when the
                // response is an error.
                if (message.GroupId == _viewModel.GroupId)
                {
                    _viewModel.ActionType = message.ActionType;
                    _viewModel.Friends = message.Friends;
                    _viewModel.Response = message.Response;
                    foreach (var friend in _viewModel.Friends)
                    {
                        // No rows change unless the server reported no error.
                        if (_viewModel.Response == Core.Requests.Errors.None)
                        {
                            var dbItem = RealmDatabase.GetFriend(friend, accountId);
                            switch (_viewModel.ActionType)
                            {
                                case Core.Events.ChangesType.Update:
                                    
                                    // Update keeps each row's position by writing the new value at
                                    // the old index. The own row is rebuilt as "You" and is the
                                    // only case that raises IsDataUpdated. Both cases need the
                                    // friend to exist in the store.
                                    if (dbItem != null)
                                    {
                                        var newDbItem = _viewModel.GroupFriends.Where(x => x.UserId == friend).SingleOrDefault();
                                        if (newDbItem != null)
                                        {
                                            int index = _viewModel.GroupFriends.IndexOf(newDbItem);
                                            if (friend == accountId)
                                            {
                                                Friend me = new Friend()
                                                {
                                                    UserId = friend,
                                                    DisplayName = "You",
                                                    Email = accountsettings.Email,
                                                    FriendType = Core.FriendType.Account
                                                };
                                                _viewModel.GroupFriends[index] = me;
                                                _viewModel.IsDataUpdated = true;
                                            }
                                            else
                                            {
                                                _viewModel.GroupFriends[index] = dbItem;
                                            }
                                        }
                                    }
                                    break;
                                // Add appends at the end, so the list is no longer sorted by name.
                                // The own row is added once, guarded by an id check. Other friends
                                // are added only when stored locally and not already listed.
                                case Core.Events.ChangesType.Add:
                                    if (friend == accountId)
                                    {
                                        Friend me = new Friend()
                                        {
                                            UserId = friend,
                                            DisplayName = "You",
                                            Email = accountsettings.Email,
                                            FriendType = Core.FriendType.Account
                                        };
                                        if (!_viewModel.GroupFriends.Any(x => x.UserId == friend))
                                        {
                                            _viewModel.GroupFriends.Add(me);
                                            _viewModel.IsDataUpdated = true;
                                        }
                                    }
                                    else
                                    {
                                        if (dbItem != null)
                                        {
                                            var newDbItem = _viewModel.GroupFriends.Where(x => x.UserId == friend).SingleOrDefault();
                                            if (newDbItem == null)
                                            {
                                                _viewModel.GroupFriends.Add(dbItem);
                                            }
                                        }
                                    }
                                    break;
                                case Core.Events.ChangesType.Remove:
                                    // The own row is a separately built "You" object, so it is
                                    // found by UserId. Losing it also disables deleting.
                                    if (friend == accountId)
                                    {
                                        var newDbItem = _viewModel.GroupFriends.Where(x => x.UserId == friend).SingleOrDefault();
                                        if (newDbItem != null)
                                        {
                                            _viewModel.GroupFriends.Remove(newDbItem);
                                            _viewModel.IsDeleteEnabled = false;
                                        }
                                    }
                                    else
                                    {
                                        // Other members are removed by passing the object read
                                        // from the store, so this relies on how Friend equality
                                        // matches the listed row.
                                        if (dbItem != null)
                                        {
                                            _viewModel.GroupFriends.Remove(dbItem);
                                        }
                                    }
                                    break;
                                // When the user leaves, the user's own row is removed and
                                // deleting is turned off.
                                case Core.Events.ChangesType.LeftGroup:
                                    // The departed member is first removed by the stored object.
                                    // For the user's own account, the "You" row is then looked up
                                    // by id, since it is a different object.
                                    if (dbItem != null)
                                    {
                                        _viewModel.GroupFriends.Remove(dbItem);
                                    }
                                    if (friend == accountId)
                                    {
                                        var me1 = _viewModel.GroupFriends.Where(x => x.UserId == accountId).SingleOrDefault();
                                        if (me1 != null)
                                        {
                                            _viewModel.GroupFriends.Remove(me1);
                                        }
                                        _viewModel.IsDeleteEnabled = false;
                                    }
                                    break;
                                default:
                                    break;
                            }

                        }
                    }
                }
            });

            Receive<BroadcastAction>(message =>
            {
                switch (message.Type)
                {
                    case BroadcastActionType.Add:
                        foreach (var friend in message.ParticipantsIds)
                        {
                            // message.UserId is passed as the group key for the participant
                            // lookup. A friend is listed only if that participant record exists,
                            // no row has its id yet, and the friend is stored locally.
                            var dbItem = RealmDatabase.GetGroupParticipant(accountId, message.UserId, friend);
                            if (dbItem != null)
                            {
                                var member = _viewModel.GroupFriends.Where(x => x.UserId == dbItem.FriendId).SingleOrDefault();
                                if (member == null)
                                {
                                    var friendchatsudscriber = RealmDatabase.GetFriend(friend, accountId);
                                    if (friendchatsudscriber != null)
                                    {
                                        _viewModel.GroupFriends.Add(friendchatsudscriber);
                                    }
                                }
                            }
                        }
                        break;
                    case BroadcastActionType.DeleteBroadcast:
                        // A string flag for the page to react to once the broadcast is gone.
                        _viewModel.GroupOrBroadcastAction = "BroadcastDeleted";
                        break;
                    case BroadcastActionType.Remove:
                        // Nothing is done here; RemoveBroadcastMember already dropped the row
                        // locally before sending the request.
                        break;
                    default:
                        break;
                }
            });

            Receive<EditGroupName>(message =>
            {
                // Only the name of this screen's group is taken; echoes for other groups are
                // ignored.
                if (_viewModel.GroupId == message.GroupId)
                {
                    _viewModel.NewGroupName = message.NewGroupName;
                }
            });

            Receive<ConversationUserProfileUpdate>(message =>
            {
                if (message != null)
                {
                    // The update is matched when its UserID equals this group's id.
                    // IsUserProfileChanged then takes the message's IsAvator value, true or false.
                    if (!string.IsNullOrEmpty(message.UserID) && _viewModel.GroupId.Equals(message.UserID))
                    {
                        _viewModel.IsUserProfileChanged = message.IsAvator;
                    }
                }
            });
        }
    }
}
