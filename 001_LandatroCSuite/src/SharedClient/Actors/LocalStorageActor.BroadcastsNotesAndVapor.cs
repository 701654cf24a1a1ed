/*
 * Handles broadcast lists, profile and group-name changes, account settings, file-transfer
 * tracking, notes and expiring vapor messages for one account inside the local storage actor. A
 * broadcast is stored as a Friend row of type Broadcast, and its members are GroupParticipants
 * rows whose GroupId is that row's UserId. Each handler opens the account's Realm through
 * RealmDatabase.GetInstance(_accountId) and changes rows inside Write transactions. It then tells
 * the subscriber actors held in GroupInfoSubscribers, FriendsSubscribers, FriendSubscribers (keyed
 * by friend id), RecentsSubscribers, NotesSubscribers or FileTrackSubscribers. Acknowledgements go
 * to the sibling actor at "../connection", and broadcast creation reads and clears the shared
 * SharedUtils.SelectedFriendItems selection.
 */
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Creates a broadcast from the friends currently in SharedUtils.SelectedFriendItems, so
        /// that selection must be filled before this request arrives. The broadcast id is a fresh
        /// Guid string. Each member row is added in its own write transaction after the broadcast
        /// row has been committed.
        /// </summary>
        private void HandleNewBroadcastRequest(CreateBroadcastRequest request)
        {
            Realm _realm = RealmDatabase.GetInstance(_accountId);
            var friend = new Friend
            {
                UserId = Guid.NewGuid().ToString(),
                FriendType = FriendType.Broadcast,
                IsFavourite = false,
                DisplayName = request.GroupName,
                LastModifiedTime = DateTime.UtcNow
            };


            _realm.Write(() =>
            {
                _realm.Add(friend);
            });

            if (SharedUtils.SelectedFriendItems.Count > 0)
            {
                foreach (var f in SharedUtils.SelectedFriendItems)
                {
                    var member = new GroupParticipants();
                    member.GroupId = friend.UserId;
                    member.FriendId = f.FriendId;
                    _realm.Write(() =>
                    {
                        _realm.Add(member);
                    });
                }
            }
            // Clearing makes the selection single-use, so the next broadcast starts from an empty
            // list.
            SharedUtils.SelectedFriendItems.Clear();


            // Subscribers receive the generated id. Later BroadcastAction messages carry that id
            // in UserId, which the Add, Remove and DeleteBroadcast branches use as the group key.
            foreach (var ga in GroupInfoSubscribers)
            {
                ga.Tell(new GroupCreationResponse(friend.UserId, Errors.None));
            }
        }

        /// <summary>
        /// Handles adding a participant to this group and updates the status to all subscribers
        /// </summary>
        /// <param name="broadcastAction"></param>
        private void HandleBroadcastAction(BroadcastAction broadcastAction)
        {
            // Applies an add, remove or delete to a stored broadcast. Every branch, including
            // default, ends by forwarding the action to all GroupInfoSubscribers.
            var _realm = RealmDatabase.GetInstance(_accountId);
            switch (broadcastAction.Type)
            {
                case BroadcastActionType.Add:
                    // No existing membership is checked, so adding an id that is already in the
                    // group creates a second row for it, and each id is added in its own write.
                    foreach (var currentID in broadcastAction.ParticipantsIds)
                    {
                        var member = new GroupParticipants();
                        member.GroupId = broadcastAction.UserId;
                        member.FriendId = currentID;

                        _realm.Write(() =>
                        {
                            _realm.Add(member);
                        });
                    }

                    // Only Add also notifies FriendsSubscribers, and it passes the action message
                    // itself rather than a new message.
                    foreach (var fs in FriendsSubscribers)
                    {
                        fs.Tell(broadcastAction);
                    }
                    break;

                case BroadcastActionType.Remove:
                    // The participant rows are read once before the loop. Each matching row is
                    // then removed in its own write transaction.
                    var participants = RealmDatabase.GetGroupParticipants(_accountId, broadcastAction.UserId);
                    // Every id in ParticipantsIds is removed, including all rows for a friend that
                    // appears more than once in the group.
                    foreach (var participantId in broadcastAction.ParticipantsIds)
                    {
                        foreach (var ParticipantExist in participants.Where(x => x.FriendId == participantId).ToList())
                        {
                            _realm.Write(() =>
                           {
                               _realm.Remove(ParticipantExist);
                           });
                        }
                    }
                    break;

                case BroadcastActionType.DeleteBroadcast:
                    // If no Friend row exists for this id, nothing is removed, but
                    // GroupInfoSubscribers are still told about the delete below.
                    var broadcast = RealmDatabase.GetFriend(broadcastAction.UserId, _accountId);
                    if (broadcast != null)
                    {
                        // Member rows are removed before the broadcast row itself, so no
                        // GroupParticipants row is left pointing at a deleted group.
                        var broadcastParticipants = RealmDatabase.GetGroupParticipants(_accountId, broadcastAction.UserId);
                        if (broadcastParticipants.Count() > 0)
                        {
                            foreach (var participant in broadcastParticipants)
                            {
                                _realm.Write(() =>
                                {
                                    _realm.Remove(participant);
                                });
                            }
                        }
                        _realm.Write(() =>
                        {
                            _realm.Remove(broadcast);
                        });
                    }
                    break;

                default:
                    break;
            }
            foreach (var gi in GroupInfoSubscribers)
            {
                gi.Tell(broadcastAction);
            }
        }

        /// <summary>
        /// Saves the account settings.
        /// </summary>
        /// <param name="acntSettings">Acnt settings.</param>
        private void HandleSaveAccountSettings(SaveAccountSettings acntSettings)
        {
            // Copies the four server settings from the event payload into an AccountSettings built
            // for this account.
            var settings = new AccountSettings(_accountId);
            settings.SasToken = acntSettings.AccountSettingsData.AzureSASToken;
            settings.URL = acntSettings.AccountSettingsData.ChatServerUrl;
            settings.TenantURL = acntSettings.AccountSettingsData.TenantUrl;
            settings.VoiceIP = acntSettings.AccountSettingsData.VoiceServerIP;

            // The admin event is acknowledged by its single EventId, which is wrapped in a list
            // for the ack message.
            Context.ActorSelection("../connection")
                .Tell(new SendAdminEventAck(new List<string>() { acntSettings.EventId }));
        }

        /// <summary>
        /// Records one file transfer as a FileTrack row, publishes it to FileTrackSubscribers, and
        /// acknowledges the track event when the transfer was sent. Duration is stored as its
        /// string form.
        /// </summary>
        private void HandleSaveTackingData(SaveTackingData message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            var filetrack = new FileTrack();
            filetrack.FileTrackId = message.TrackId;
            filetrack.Duration = message.Duration.ToString();
            filetrack.Type = message.Type;
            filetrack.SenderId = message.SenderUserId;
            // GroupId is parsed only when it is present. new Guid throws a FormatException for
            // text that is not a Guid, and this method does not catch it.
            if (!string.IsNullOrEmpty(message.GroupId))
                filetrack.GroupId = new Guid(message.GroupId);
            filetrack.ReceiverId = message.ReceiverUserId;
            filetrack.IsSent = message.IsSent;
            filetrack.UpdatedDate = message.CreatedTime;
            // Sender and receiver names come from this account's friend table, and a user who is
            // not in that table leaves the name unset.
            var receiver = RealmDatabase.GetFriend(message.ReceiverUserId, _accountId);
            if (receiver != null)
                filetrack.ReceiverName = receiver.DisplayName;
            var sender = RealmDatabase.GetFriend(message.SenderUserId, _accountId);
            if (sender != null)
                filetrack.SenderName = sender.DisplayName;

            realm.Write(() =>
            {
                realm.Add(filetrack);
            });

            //Notify all subscribers about completed files
            foreach (var ft in FileTrackSubscribers)
            {
                // Subscribers get the resolved ReceiverName rather than an id, together with the
                // raw GroupId string from the message.
                ft.Tell(new TrackingMessageInfo(message.TrackId, message.SenderUserId, message.ReceiverUserId, message.GroupId, message.Duration, message.Type, filetrack.ReceiverName));
            }

            // Only sent transfers are acknowledged back through the connection actor.
            if (message.IsSent)
            {
                //Set SendTrackEvent to completed in ETM
                Context.ActorSelection("../connection").Tell(new SendTrackEventAck(message.EventId));
            }
        }

        /// <summary>
        /// Routes client events about another user. Events with no OpponentUserId are dropped
        /// before the switch.
        /// </summary>
        private void HandleSendClientEventResponseUpdate(SendClientEventResponse message)
        {
            if (message != null && !string.IsNullOrEmpty(message.OpponentUserId))
            {
                switch (message.Type)
                {
                    case ClientEventType.LastSeenChange:
                        // Last-seen updates go only to actors subscribed to that one friend, and
                        // the event is skipped when no such subscription exists.
                        if (!FriendSubscribers.ContainsKey(message.OpponentUserId))
                            break;
                        var friend = FriendSubscribers[message.OpponentUserId];
                        foreach (var fd in friend)
                        {
                            fd.Tell(new FetchLastSeenResult(message.Status, message.LastSeendate.GetDateTimeOffset(), message.Error, message.OpponentUserId));
                        }
                        break;
                    case ClientEventType.AvatarChange:
                        // An avatar change calls HandleProfileChange with true, and a status
                        // change calls it with false.
                        if (!string.IsNullOrEmpty(message.OpponentUserId))
                            HandleProfileChange(message.OpponentUserId, true);
                        break;
                    case ClientEventType.StatusChange:
                        if (!string.IsNullOrEmpty(message.OpponentUserId))
                            HandleProfileChange(message.OpponentUserId, false);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles event that Friend have changed avatar or status (small, large, isAvatar)
        /// </summary>
        private void HandleProfileChange(string friendid, bool IsAvatar)
        {
            Realm _realm = RealmDatabase.GetInstance(_accountId);
            // SingleOrDefault throws on duplicate ids. When the friend is unknown, user is null
            // and nothing is changed.
            var user = _realm.All<Friend>().Where(x => x.UserId == friendid).SingleOrDefault();
            // Returning here sends no notifications at all.
            if (user == null)
                return;

            // Only IsAvatar takes a new value in this write. The other three fields are written
            // back with the values already stored.
            _realm.Write(() =>
            {
                user.AvatarSmall = user.AvatarSmall;
                user.AvatarLarge = user.AvatarLarge;
                user.ModifiedDate = user.ModifiedDate;
                user.IsAvatar = IsAvatar;
            });

            // Notification order is list-wide friends, recents, group info, and then any actors
            // registered for this particular friend id.
            foreach (var f in FriendsSubscribers)
            {
                f.Tell(FriendsUpdated.Instance);
            }
            foreach (var r in RecentsSubscribers)
            {
                r.Tell(new RecentsUpdated(user.UserId, RecentActivityType.Friend));
            }

            foreach (var gi in GroupInfoSubscribers)
            {
                gi.Tell(new ConversationUserProfileUpdate(friendid, user.IsAvatar));
            }

            if (FriendSubscribers.ContainsKey(friendid))
            {
                var friendSub = FriendSubscribers[friendid];
                foreach (var fd in friendSub)
                {
                    fd.Tell(new ConversationUserProfileUpdate(friendid, user.IsAvatar));
                }
            }
        }

        /// <summary>
        /// Handles group name editing action in database
        /// </summary>
        private void HandleEditGroupNameStatus(EditGroupName editGroupStatus)
        {
            // Renames a group in three places within one write: its Friend row, the RecentActivity
            // row whose UserName is the group id, and the FileItem whose FileName is the group id.
            // Any exception, including SingleOrDefault meeting duplicate rows, is logged, and the
            // steps after it are skipped.
            if (editGroupStatus != null && !string.IsNullOrEmpty(editGroupStatus.GroupId))
            {
                try
                {
                    Realm _realm = RealmDatabase.GetInstance(_accountId);
                    var friend = _realm.All<Friend>().Where(x => x.UserId == editGroupStatus.GroupId).SingleOrDefault();
                    var recents = _realm.All<RecentActivity>().Where(x => x.UserName == editGroupStatus.GroupId).SingleOrDefault();
                    // For example, account "a1" gives "/a1/chatfiles", and only file items with
                    // exactly that Parent are searched.
                    var filePath = "/" + _accountId + "/chatfiles";
                    FileItem fileItem = null;
                    // oldGroupName stays empty when the group's Friend row is not found.
                    string oldGroupName = string.Empty;

                    var Files = _realm.All<FileItem>().Where(x => x.Parent == filePath).ToList();

                    if (Files != null)
                    {
                        fileItem = Files.Where(x => x.FileName == editGroupStatus.GroupId).SingleOrDefault();
                    }

                    _realm.Write(() =>
                    {
                        if (friend != null)
                        {
                            oldGroupName = friend.DisplayName;
                            friend.DisplayName = editGroupStatus.NewGroupName;
                            friend.AvatarSmall = editGroupStatus.ImagePath;
                            // IsAvatar is true exactly when a non-empty image path arrives, so an
                            // empty ImagePath clears the group avatar.
                            friend.IsAvatar = !string.IsNullOrEmpty(editGroupStatus.ImagePath);
                        }

                        if (recents != null && recents.UserName == editGroupStatus.GroupId)
                        {
                            if (friend != null)
                                recents.AvatarFileName = friend.AvatarSmall;

                            recents.Name = editGroupStatus.NewGroupName;
                        }

                        if (fileItem != null)
                        {
                            fileItem.Name = editGroupStatus.NewGroupName;
                            // FileItem keeps the avatar flag as an int, 1 or 0, and takes its path
                            // from the updated Friend row.
                            fileItem.IsAvatar = friend != null && friend.IsAvatar ? 1 : 0;
                            fileItem.AvatarPath = friend == null ? string.Empty : friend.AvatarSmall;
                        }
                    });

                    // The group-changed event is acknowledged after the write commits and before
                    // the event message is saved.
                    Context.ActorSelection("../connection").Tell(new SendGroupChangedEventAck(new List<string>() { editGroupStatus.EventId }));

                    //save group event message to database
                    if (editGroupStatus.AuthorId == _accountId && friend != null)
                    {
                        SaveGroupEventMessage(editGroupStatus.GroupId, "You changed the group name from \"" + oldGroupName + "\" to \"", editGroupStatus.NewGroupName + "\"", DateTimeOffset.UtcNow);
                    }
                    else
                    {
                        var user = RealmDatabase.GetFriend(editGroupStatus.AuthorId, _accountId);
                        if (user != null && !string.IsNullOrEmpty(user.DisplayName))
                            SaveGroupEventMessage(editGroupStatus.GroupId, user.DisplayName + " changed the group name from \"" + oldGroupName + "\" to \"", editGroupStatus.NewGroupName + "\"", DateTimeOffset.UtcNow);
                    }

                    // Per-group subscribers and group-info subscribers receive the EditGroupName
                    // message unchanged.
                    if (FriendSubscribers.ContainsKey(editGroupStatus.GroupId))
                    {
                        var friendSub = FriendSubscribers[editGroupStatus.GroupId];
                        foreach (var fd in friendSub)
                        {
                            fd.Tell(editGroupStatus);
                        }
                    }
                    foreach (var grsub in GroupInfoSubscribers)
                    {
                        grsub.Tell(editGroupStatus);
                    }

                    foreach (var f in FriendsSubscribers)
                    {
                        f.Tell(FriendsUpdated.Instance);
                    }
                    foreach (var r in RecentsSubscribers)
                    {
                        r.Tell(new RecentsUpdated(friend.UserId, RecentActivityType.Friend));
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Exception HandleEditGroupNameStatus,message : {0}", ex.Message);
                }
            }
        }

        #region Save notesettings
        /// <summary>
        /// handles note item action in database
        /// </summary>
        /// <param name="message"></param>
        private void HandleSaveNoteItem(SaveNoteItem message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            // SingleOrDefault throws if two stored notes share a NoteId.
            var noteitem = realm.All<NoteItem>().Where(x => x.NoteId == message.NoteItem.NoteId).SingleOrDefault();

            //do all the db update here--add action
            realm.Write(() =>
            {
                //create or update
                if (noteitem == null && message.type == NoteActionType.Add)
                {
                    // The incoming NoteItem instance is added as is. This happens only for Add
                    // when no note with that id exists yet.
                    realm.Add(message.NoteItem);
                }
                else if (message.type == NoteActionType.UnlockNote)
                {
                    // Unlocking sets Pin to an empty string, and locking stores the pin sent with
                    // the message.
                    noteitem.Pin = string.Empty;
                }
                else if (message.type == NoteActionType.LockNote)
                {
                    noteitem.Pin = message.notePin;
                }
                else
                {
                    noteitem.Name = message.NoteItem.Name;
                    noteitem.Notes = message.NoteItem.Notes;
                    noteitem.ModifiedDate = message.NoteItem.ModifiedDate;
                    noteitem.CreatedDate = message.NoteItem.CreatedDate;
                    noteitem.FilePath = message.NoteItem.FilePath;
                    noteitem.Pin = message.NoteItem.Pin;
                    noteitem.Size = message.NoteItem.Size;
                    noteitem.ImageIndexPosition = message.NoteItem.ImageIndexPosition;
                }
            });
            foreach (var notesSusbscriber in NotesSubscribers)
            {
                notesSusbscriber.Tell(new NotesUpdated(message.NoteItem.NoteId, message.type));
            }
        }

        /// <summary>
        /// handles note item deletion action in database
        /// </summary>
        /// <param name="message"></param>
        private void HandleDeleteNoteItem(DeleteNotes message)
        {
            // Deletes each listed note by id, skipping ids that are not found. Each removal is its
            // own write, and no subscriber is notified.
            var realm = RealmDatabase.GetInstance(_accountId);

            foreach (var noteId in message.NotesList)
            {
                var noteitem = realm.All<NoteItem>().Where(m => m.NoteId == noteId).SingleOrDefault();

                //For deleting items
                if (noteitem != null)
                    realm.Write(() => realm.Remove(noteitem));
            }
        }
        #endregion

        /// <summary>
        /// Handles the delete vapor message operation
        /// </summary>
        private async void HandleDeleteVaporMessage()
        {
            // The cutoff is taken once, in Unix seconds, so every message is judged against the
            // same moment.
            long currentTimeSeconds = DateTimeOffset.Now.ToUnixTimeSeconds();

            //Create a thread safe realm instance
            Realm tempRealm = null;

            //Logic:
            //1. Delete vapor messages from database
            //2. Delete corresponding file item (Shared File, Camera Image, etc.)

            await Task.Run(async () =>
            {
                // The message list is read on this same thread, so the objects iterated inside
                // the write belong to the realm instance opened here.
                tempRealm = RealmDatabase.GetInstance(_accountId);
                // Expired messages are fetched by the account-id extension using the cutoff
                // captured before the task started.
                var vaporMessages = _accountId.GetVaporMessages(currentTimeSeconds);
                //With thread safe realm instance perform required operations
                try
                {
                    var usersWithVaporMsgs = new List<string>();

                    //Write code in try-catch block for handling Realm exceptions
                    tempRealm.Write(() =>
                   {
                       // For example, a message from "u2" to this account with no GroupId records
                       // "u2". A message this account sent, or any message with a GroupId, records
                       // its Recipient.
                       foreach (var item in vaporMessages)
                       {
                           //Decide Conversation Friend/Sender
                           if (item.Sender != _accountId && string.IsNullOrEmpty(item.GroupId))
                               usersWithVaporMsgs.Add(item.Sender);
                           else
                               usersWithVaporMsgs.Add(item.Recipient);

                           //Delete corresponding FileItem
                           if (item.Type.HasFlag(MessageType.CameraPhoto) || item.Type.HasFlag(MessageType.CameraVideo) || item.Type.HasFlag(MessageType.GalleryPhoto) || item.Type.HasFlag(MessageType.File) || item.Type.HasFlag(MessageType.Audio))
                           {
                               // File rows are removed inside the same write as the message. A
                               // message carrying any one of the five flags qualifies.
                               RealmDatabase.DeleteFileItems(item, _accountId);
                           }

                           //Delete Vapor Message
                           tempRealm.Remove(item);
                       }
                   });


                }
                catch (Exception exception)
                {
                    // An exception anywhere in the write, including one from DeleteFileItems, ends
                    // the loop and is only logged here.
                    _log.Error("Exception occurred while deleting vapor message, exception: {0}", exception);
                }

            });
        }

    }

}
