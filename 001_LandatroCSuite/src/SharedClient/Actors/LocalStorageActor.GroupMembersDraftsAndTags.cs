/*
 * Applies group membership, draft and tag changes to this account's Realm database, which is
 * obtained through RealmDatabase.GetInstance(_accountId) in each handler. The group handlers
 * (saved participants, add, leave, kick) change GroupParticipants and Friend rows and then tell
 * GroupInfoSubscribers. Each message carries the group id, a change type and the list of affected
 * user ids. Some handlers also tell FriendsSubscribers or the per-group FriendSubscribers. The
 * saved-participants path also acknowledges the event to a sibling connection actor and can record
 * recents entries and group event messages and ask NotificationActor to show a notification. Draft
 * handlers add or remove a DraftMessage keyed by opponent user, and tag handlers set IsTagged on
 * stored messages matched by token.
 */
using Akka.Actor;
using System;
using System.Collections.Generic;
using System.Linq;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Events;
using Akka.Event;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        #region local storage messages
        /// <summary>
        /// Applies a group-changed notification in several steps. It makes sure the group's Friend
        /// record exists and is not flagged deleted, and it stores a GroupParticipants row for each
        /// listed participant not already stored. It records recents or event messages by change
        /// type and by whether the group was already known. Then it acknowledges the EventId and
        /// tells subscribers.
        /// </summary>
        public void HandleSaveGroupParticipants(SaveGroupParticipants participants)
        {
            // True when the group already had participant rows before this call. It chooses
            // between recents entries for newly added members (known group) and the "added You"
            // path (group new to this account).
            bool isExistedFriend = false;
            var realmInstance = RealmDatabase.GetInstance(_accountId);
            // Collects only the user ids whose rows are created in this call. For example, if the
            // notification lists A, B and C and A is already stored, subscribers receive [B, C].
            List<string> _subscribers = new List<string>();
            if (participants != null)
            {
                // Whether the group is known is decided by its participant rows, not by its Friend
                // record. So a group whose Friend exists but whose participants were all removed
                // reuses that Friend here and has its deleted flag cleared.
                var existedRecord = realmInstance.All<GroupParticipants>().Where(x => x.GroupId == participants.Notification.GroupId).ToList();

                // A count of zero means no participant rows exist for the group, so the group is
                // treated as new, even if its Friend record survives from an earlier leave.
                if (existedRecord != null && existedRecord.Count == 0)
                {
                    isExistedFriend = false;
                    Friend newGroup = new Friend();
                    newGroup.UserId = participants.Notification.GroupId;
                    newGroup.DisplayName = participants.Notification.Name;
                    newGroup.FriendType = FriendType.Group;
                    newGroup.IsAvatar = participants.Notification.IsAvatarExist;
                    // When a Friend with this id already exists, only IsGroupDeleted is cleared.
                    // The name and avatar from the notification are not applied, and newGroup is
                    // never added.
                    var existingGroup = RealmDatabase.GetFriend(participants.Notification.GroupId, _accountId);
                    realmInstance.Write(() =>
                    {
                        if (existingGroup == null)
                            realmInstance.Add(newGroup);
                        else
                            existingGroup.IsGroupDeleted = false;
                    });
                }
                else
                {
                    isExistedFriend = true;
                    // For a known group, no Friend is created here; an existing one is only
                    // un-flagged, which undoes the flag set by HandleLeaveGroupResult.
                    var groupFriend = RealmDatabase.GetFriend(participants.Notification.GroupId, _accountId);
                    if (groupFriend != null)
                    {
                        realmInstance.Write(() =>
                        {
                            groupFriend.IsGroupDeleted = false;
                        });
                    }
                }

                foreach (var item in participants.Notification.Participants)
                {
                    // Matches on group and member together, so a participant already stored is
                    // skipped and left out of _subscribers. Each new row is written in its own
                    // write transaction.
                    var existedItem = realmInstance.All<GroupParticipants>().Where(x => x.GroupId == participants.Notification.GroupId && x.FriendId == item.UserId).ToList();
                    if (existedItem != null && existedItem.Count == 0)
                    {
                        _subscribers.Add(item.UserId);
                        GroupParticipants newparticipant = new GroupParticipants();
                        newparticipant.GroupId = participants.Notification.GroupId;
                        newparticipant.FriendId = item.UserId;
                        newparticipant.IsAdmin = item.IsAdmin;
                        realmInstance.Write(() =>
                        {
                            realmInstance.Add(newparticipant);
                        });

                        var friendInfo = RealmDatabase.GetFriend(newparticipant.FriendId, _accountId);
                        // A recents line for the added member is written only for AddParticipant
                        // on a group this account already knew, and only when the member has a
                        // stored Friend record. The own account is shown as lowercase "you".
                        if (friendInfo != null && participants.Notification.Type == ChangesType.AddParticipant && isExistedFriend)
                        {
                            if (friendInfo.UserId != _accountId)
                                AddMessageToRecents(participants.Notification, friendInfo.DisplayName, true);
                            else
                                AddMessageToRecents(participants.Notification, "you", true);
                        }
                    }
                }

                // Changes made by this account itself, or with no author, skip the notification
                // branch below.
                if (!string.IsNullOrEmpty(participants.Notification.ChangesAuthorId) && participants.Notification.ChangesAuthorId != _accountId)
                {
                    if (participants.Notification.Type == ChangesType.CreateGroup)
                    {
                        var changesAuthorInfo = RealmDatabase.GetFriend(participants.Notification.ChangesAuthorId, _accountId);
                        var ownerNameInfo = RealmDatabase.GetFriend(participants.Notification.OwnerId, _accountId);
                        // Nothing is recorded for a created group unless the owner's Friend record
                        // has a display name.
                        if (ownerNameInfo != null && !string.IsNullOrEmpty(ownerNameInfo.DisplayName))
                        {
                            // Two recents entries are written for the creation, one with an empty
                            // name and false flag and one with "You" and true flag, both carrying
                            // the owner's name.
                            AddMessageToRecents(participants.Notification, string.Empty, false, ownerNameInfo.DisplayName);
                            AddMessageToRecents(participants.Notification, "You", true, ownerNameInfo.DisplayName);

                            Models.Message msgOb = new Models.Message();
                            // The group id serves as token, group and sender, so the notification
                            // looks like a group chat from the group to this account. For group
                            // "Team" and owner "Ann" the text is "You have been added to Team by
                            // Ann".
                            msgOb.MessageToken = participants.Notification.GroupId;
                            msgOb.CreatedAt = DateTimeOffset.UtcNow.UtcDateTime;
                            msgOb.GroupId = participants.Notification.GroupId;
                            msgOb.Sender = participants.Notification.GroupId.ToString();
                            msgOb.Recipient = _accountId;
                            msgOb.Type = MessageType.GroupChat;
                            msgOb.SenderName = participants.Notification.Name;
                            msgOb.Text = $"You have been added to {msgOb.SenderName} by {ownerNameInfo.DisplayName}";
                            ActorSystemRefs.NotificationActor.Tell(new ShowGroupCreateNotification(_accountId, msgOb));
                        }
                    }
                    else if (participants.Notification.Type == ChangesType.AddParticipant && !isExistedFriend)
                    {
                        // This branch handles AddParticipant on a group unknown before this call,
                        // which means this account was added to an existing group. The creation
                        // event names the owner, while the "added You" event and notification name
                        // the change author.
                        var changesAuthorInfo = RealmDatabase.GetFriend(participants.Notification.ChangesAuthorId, _accountId);
                        var ownerNameInfo = RealmDatabase.GetFriend(participants.Notification.OwnerId, _accountId);
                        if (ownerNameInfo != null && !string.IsNullOrEmpty(ownerNameInfo.DisplayName))
                        {
                            SaveGroupEventMessage(participants.Notification.GroupId, $"{ownerNameInfo.DisplayName} created group ", participants.Notification.Name, DateTimeOffset.UtcNow);
                        }
                        if (changesAuthorInfo != null && !string.IsNullOrEmpty(changesAuthorInfo.DisplayName))
                        {
                            SaveGroupEventMessage(participants.Notification.GroupId, $"{changesAuthorInfo.DisplayName} added You", string.Empty, DateTimeOffset.UtcNow);

                            Models.Message msgOb = new Models.Message();
                            msgOb.MessageToken = participants.Notification.GroupId;
                            msgOb.CreatedAt = DateTimeOffset.UtcNow.UtcDateTime;
                            msgOb.GroupId = participants.Notification.GroupId;
                            msgOb.Sender = participants.Notification.GroupId.ToString();
                            msgOb.Recipient = _accountId;
                            msgOb.Type = MessageType.GroupChat;
                            msgOb.SenderName = participants.Notification.Name;
                            msgOb.Text = $"You have been added to {msgOb.SenderName} by {changesAuthorInfo.DisplayName}";
                            ActorSystemRefs.NotificationActor.Tell(new ShowGroupCreateNotification(_accountId, msgOb));
                        }
                    }
                }
            }
            // The acknowledgement is sent whether or not any row was created. "../connection"
            // selects a sibling actor under the same parent, and the list holds the single
            // EventId.
            var connectionActorSelection = Context.ActorSelection("../connection");
            var responseList = new List<string>();
            responseList.Add(participants.Notification.EventId);
            connectionActorSelection.Tell(new SendGroupChangedEventAck(responseList));
            // Every GroupInfo subscriber receives ChangesType.CreateGroup here, whatever the
            // notification's type, together with the newly stored user ids.
            foreach (var _subscriber in GroupInfoSubscribers)
            {
                _subscriber.Tell(new UpdateGroupInfo(participants.Notification.GroupId, Errors.NONE, ChangesType.CreateGroup, _subscribers));

            }
            // FriendSubscribers is keyed by group id, so only actors watching this group receive
            // GroupParticipantDetails.
            if (FriendSubscribers.ContainsKey(participants.Notification.GroupId))
            {
                foreach (var friendnitem in FriendSubscribers[participants.Notification.GroupId])
                {
                    friendnitem.Tell(new GroupParticipantDetails(participants.Notification.GroupId, GroupActionType.Create));
                }
            }
        }

        /// <summary>
        /// Stores a draft for one opponent user. With update: false this is an insert, not an
        /// upsert: if DraftMessage has a primary key and a row with that key exists, Realm raises
        /// instead of replacing it.
        /// </summary>
        private void HandleSaveDraftMsgItem(SaveDraftMessage saveDraftMsg)
        {
            var realmInstance = RealmDatabase.GetInstance(_accountId);
            var draftMsg = new DraftMessage();
            draftMsg.DraftMsg = saveDraftMsg.Message;
            draftMsg.OpponentUser = saveDraftMsg.UserID;
            draftMsg.IsReplyMsg = saveDraftMsg.IsReplyMessage;
            draftMsg.ReplyMsgToken = saveDraftMsg.ReplyMessageToken;
            realmInstance.Write(() =>
            {
                realmInstance.Add(draftMsg, update: false);
            });
        }
        private void HandleDeleteDraftMsgItem(DeleteDraftMessage draftMsg)
        {
            var realmInstance = RealmDatabase.GetInstance(_accountId);
            // SingleOrDefault expects at most one draft per opponent user and throws on two. When
            // none exists, nothing is written.
            var existedDraftMsg = realmInstance.All<DraftMessage>().Where(m => m.OpponentUser == draftMsg.UserId).SingleOrDefault();
            if (existedDraftMsg != null)
            {
                realmInstance.Write(() =>
                {
                    realmInstance.Remove(existedDraftMsg);
                });
            }
        }
        /// <summary>
        /// Each incoming message is matched to the stored one by MessageToken, and only the
        /// IsTagged flag changes. Messages not in storage are skipped. An exception is logged by
        /// its message and stops the loop, leaving earlier tags committed.
        /// </summary>
        private void HandleTagMessages(List<Models.Message> messageList)
        {
            try
            {
                var realmInstance = RealmDatabase.GetInstance(_accountId);
                foreach (var message in messageList)
                {
                    var existedMessage = realmInstance.All<Models.Message>().Where(x => x.MessageToken == message.MessageToken).SingleOrDefault();
                    if (existedMessage != null)
                    {
                        realmInstance.Write(() =>
                        {
                            existedMessage.IsTagged = true;
                        });
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception at tagging message:{0}", e.Message);
            }
        }
        /// <summary>
        /// Mirror of HandleTagMessages that clears IsTagged, with the same per-message writes and
        /// error handling.
        /// </summary>
        private void HandleUnTagMessages(List<Models.Message> messageList)
        {
            try
            {
                var realmInstance = RealmDatabase.GetInstance(_accountId);
                foreach (var message in messageList)
                {
                    var existedMessage = realmInstance.All<Models.Message>().Where(x => x.MessageToken == message.MessageToken).SingleOrDefault();
                    if (existedMessage != null)
                    {
                        realmInstance.Write(() =>
                        {
                            existedMessage.IsTagged = false;
                        });
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception at untagging message:{0}", e.Message);
            }
        }
        /// <summary>
        /// Handles the server result of adding members. Rows and recents entries are written only
        /// when Response is Errors.NONE and the group's Friend record exists. Subscribers are told
        /// in every non-null case, with an empty list when nothing was stored.
        /// </summary>
        private void HandleAddNewParticipants(AddParticipantsResult groupParticipants)
        {
            try
            {
                if (groupParticipants != null)
                {
                    List<string> friends = new List<string>();
                    if(groupParticipants.Response==Errors.NONE)
                    {
                        var realmInstance = RealmDatabase.GetInstance(_accountId);
                        // Rows are written before subscribers are told below. Rows are added
                        // without a duplicate check.
                        {
                            // The group conversation is looked up as a Friend whose UserId is the
                            // group id, and SingleOrDefault expects at most one.
                            var groupConversation = realmInstance.All<Friend>().SingleOrDefault(m => m.UserId == groupParticipants.GroupId);
                            if (groupConversation != null)
                            {
                                foreach (var item in groupParticipants.ParticipantsArray)
                                {
                                    friends.Add(item.UserId);
                                    var newParticipant = new GroupParticipants
                                    {
                                        GroupId = groupParticipants.GroupId,
                                        FriendId = item.UserId,
                                        IsAdmin = item.IsAdmin
                                    };
                                    realmInstance.Write(() =>
                                    {
                                        realmInstance.Add(newParticipant);
                                    });
                                    // Members with a stored Friend record appear in recents under
                                    // their display name, and the others as "You".
                                    var friendInfo = RealmDatabase.GetFriend(item.UserId, _accountId);
                                    if (friendInfo != null && item.UserId != _accountId)
                                        AddMessageToRecents(groupParticipants, friendInfo.DisplayName, true, false);
                                    else
                                        AddMessageToRecents(groupParticipants, "You", true, false);
                                }
                            }
                        }
                        // The selection is cleared after the rows are written.
                        SharedUtils.SelectedFriendItems.Clear();
                    }

                    // FriendsSubscribers and GroupInfoSubscribers receive identical
                    // UpdateGroupInfo messages. These carry the server response, so an error
                    // result still reaches them.
                    foreach (var subscriber in FriendsSubscribers)
                    {
                        subscriber.Tell(new UpdateGroupInfo(groupParticipants.GroupId, groupParticipants.Response, ChangesType.AddParticipant, friends));
                    }
                    foreach (var _subscriber in GroupInfoSubscribers)
                    {
                        _subscriber.Tell(new UpdateGroupInfo(groupParticipants.GroupId, groupParticipants.Response, ChangesType.AddParticipant, friends));
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception at adding new participant to existed group message:{0}", e.Message);
            }

        }
        /// <summary>
        /// Handles the result of leaving a group. On success it removes the leaver's participant
        /// row, saves a "You left" event and flags the group's Friend record IsGroupDeleted.
        /// HandleSaveGroupParticipants clears that flag when a later notification for the group
        /// arrives.
        /// </summary>
        private void HandleLeaveGroupResult(LeaveGroupResult leavegroupargs)
        {
            try
            {
                if (leavegroupargs != null)
                {
                    List<string> friends = new List<string>();
                    if(leavegroupargs.Response == Errors.NONE)
                    {
                        var realmInstance = RealmDatabase.GetInstance(_accountId);
                        // Expects at most one row per group and member; with two, SingleOrDefault
                        // throws and the catch below logs it, so no subscriber is told.
                        var existedRecord = realmInstance.All<GroupParticipants>().Where(m => m.GroupId == leavegroupargs.GroupId && m.FriendId == leavegroupargs.LeftByUserId).SingleOrDefault();
                        if (existedRecord != null)
                        {
                            realmInstance.Write(() =>
                            {
                                realmInstance.Remove(existedRecord);
                            });
                            // friends holds only the leaver, and only when a row was actually
                            // removed.
                            friends.Add(leavegroupargs.LeftByUserId);
                            // The event text is always "You left", whoever LeftByUserId names.
                            SaveGroupEventMessage(leavegroupargs.GroupId, "You left", string.Empty, DateTimeOffset.UtcNow);
                            var groupFriend = RealmDatabase.GetFriend(leavegroupargs.GroupId, _accountId);
                            if (groupFriend != null)
                            {
                                realmInstance.Write(() =>
                                {
                                    groupFriend.IsGroupDeleted =true;
                                });
                            }
                        }
                    }
                    // Subscribers are told even when nothing was removed or the response was an
                    // error, so they can react to the Response value.
                    foreach (var _subscriber in GroupInfoSubscribers)
                    {
                        _subscriber.Tell(new UpdateGroupInfo(leavegroupargs.GroupId, leavegroupargs.Response, ChangesType.LeaveParticipant, friends));
                    }
                    if (FriendSubscribers.ContainsKey(leavegroupargs.GroupId))
                    {
                        foreach (var item in FriendSubscribers[leavegroupargs.GroupId])
                        {
                            item.Tell(new GroupParticipantDetails(leavegroupargs.GroupId, Core.GroupActionType.Leave));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception at Leave participant or grop adminrom existed group message:{0}", e.Message);
            }
        }
        /// <summary>
        /// Handles the result of removing members. On success every kicked id is removed inside one
        /// write transaction, and then GroupInfoSubscribers are told with KickParticipant.
        /// </summary>
        private void HandleKickParticipantsResult(KickParticipantsResult kickParticipants)
        {
            try
            {
                if (kickParticipants != null)
                {
                    List<string> friends = new List<string>();
                    if(kickParticipants.Response==Errors.NONE)
                    {
                        var realmInstance = RealmDatabase.GetInstance(_accountId);
                        realmInstance.Write(() =>
                        {
                            foreach (var item in kickParticipants.Participants)
                            {
                                // Every requested id is reported to subscribers, including ids
                                // that had no stored row to remove.
                                friends.Add(item);
                                var existedItem = realmInstance.All<GroupParticipants>().Where(m => m.GroupId == kickParticipants.GroupId && m.FriendId == item).SingleOrDefault();
                                if (existedItem != null)
                                {
                                    realmInstance.Remove(existedItem);
                                }
                            }
                        });
                    }
                    foreach (var _subscriber in GroupInfoSubscribers)
                    {
                        _subscriber.Tell(new UpdateGroupInfo(kickParticipants.GroupId, kickParticipants.Response, ChangesType.KickParticipant, friends));
                    }
                }
            }
            catch (Exception e)
            {
                _log.Error("Exception at removing new participant from existed group message:{0}", e.Message);
            }
        }
        #endregion
    }
}
