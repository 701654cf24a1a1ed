/*
 * Applies group-change events from the server to this account's Realm database, and turns them
 * into group-event chat lines and recents entries. HandleGroupChangeNotifications switches on the
 * change type. It upserts or removes GroupParticipants rows, writes the event text through
 * AddMessageToRecents or SaveGroupEventMessage, and tells the subscribed actors. It then
 * acknowledges the event to the sibling connection actor. Messages and recents are saved by
 * sending SaveMessage and SaveRecents to this same actor, so they are stored after the current
 * handler returns. The file also starts chat file downloads and toggles a friend's favourite flag.
 */
using Akka.Actor;
using Akka.Event;
using DotNetty.Common.Utilities;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Realms;
using Refit;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Handles one group-change notification and then acks its EventId. Any exception, such as
        /// SingleOrDefault finding two rows, a failed write or a missing notification, is logged in
        /// the catch. The ack is skipped in that case.
        /// </summary>
        private void HandleGroupChangeNotifications(GroupChangeNotificationsResponse response)
        {
            try
            {
                // Realm instance for this account, shared by every branch below. The friend
                // lookups go through RealmDatabase.GetFriend with the same account id.
                var realm = RealmDatabase.GetInstance(_accountId);
                if (response != null)
                {
                    // Collects the user ids of removed rows for the Exited and Removed branch. The
                    // Add, admin and Delete branches send it to subscribers still empty.
                    var friends = new List<string>();
                    switch (response.GroupChangedNotification.Type)
                    {
                        case ChangesType.Add:
                            // Each participant is handled on its own. A participant with no
                            // existing row for this group is skipped entirely: no write, no
                            // recents line and no subscriber message.
                            foreach (var participant in response.GroupChangedNotification.Participants)
                            {
                                // SingleOrDefault returns null when no row matches. It throws when
                                // two rows share the same group and friend, which ends the whole
                                // handler in the catch.
                                var groupparticipant = realm.All<GroupParticipants>().Where(f =>
                                    f.GroupId == response.GroupChangedNotification.GroupId &&
                                    f.FriendId == participant.UserId).SingleOrDefault();

                                if (groupparticipant != null)
                                {
                                    realm.Write(() =>
                                    {
                                        // Add with update set to true writes over the stored
                                        // object that has the same primary key. The row is
                                        // re-marked InGroup and takes the admin flag from the
                                        // notification.
                                        realm.Add(new GroupParticipants
                                        {
                                            FriendId = participant.UserId,
                                            GroupId = response.GroupChangedNotification.GroupId,
                                            InGroup = true,
                                            IsAdmin = participant.IsAdmin
                                        }, true);
                                    });                                    

                                    var friend = RealmDatabase.GetFriend(participant.UserId, _accountId);

                                    if (friend !=null)
                                    {
                                        // A participant who is this account gets "you" as the
                                        // name, and the screens following this group are told it
                                        // was added. Other participants get their stored display
                                        // name. If the friend is not found, no recents line is
                                        // written, but the group info subscribers below are still
                                        // told.
                                        if (friend.UserId != _accountId)
                                        {
                                            AddMessageToRecents(response.GroupChangedNotification, friend.DisplayName, true);
                                        }
                                        else
                                        {
                                            AddMessageToRecents(response.GroupChangedNotification, "you", true);
                                            if (FriendSubscribers.ContainsKey(response.GroupChangedNotification.GroupId))
                                            {
                                                foreach (var actor in FriendSubscribers[response.GroupChangedNotification.GroupId])
                                                {
                                                    actor.Tell(new GroupParticipantDetails(response.GroupChangedNotification.GroupId, GroupActionType.Added));
                                                }
                                            }
                                        }
                                    }

                                    // Sent once per matching participant, so two added
                                    // participants that already have rows give two UpdateGroupInfo
                                    // messages.
                                    foreach (var actor in GroupInfoSubscribers)
                                    {
                                        actor.Tell(new UpdateGroupInfo(response.GroupChangedNotification.GroupId, Errors.Success, ChangesType.Add, friends));
                                    }                                   
                                }
                            }
                            break;

                        // A participant's admin flag changed.
                        case ChangesType.Make_As_Admin:
                        case ChangesType.New_Admin:
                            // The admin branches repeat the upsert. The text then depends on who
                            // acted (AddOrRemoveBy) and on whether the target is this account.
                            // Both user records must resolve, or no event message is saved.
                            foreach (var participant in response.GroupChangedNotification.Participants)
                            {
                                var groupparticipent = realm.All<GroupParticipants>().Where(f =>
                                    f.GroupId == response.GroupChangedNotification.GroupId &&
                                    f.FriendId == participant.UserId).SingleOrDefault();

                                if (groupparticipent != null)
                                {
                                    realm.Write(() =>
                                    {
                                        realm.Add(new GroupParticipants
                                        {
                                            FriendId = participant.UserId,
                                            GroupId = response.GroupChangedNotification.GroupId,
                                            InGroup = true,
                                            IsAdmin = participant.IsAdmin
                                        }, true);
                                    });

                                    // The acting user is looked up, not the participant. The event
                                    // text names whoever made or removed the admin.
                                    var actedfriend = RealmDatabase.GetFriend(response.GroupChangedNotification.AddOrRemoveBy, _accountId);

                                    if (actedfriend!=null)
                                    {
                                        if (participant.UserId == _accountId)
                                        {
                                            if (participant.IsAdmin)
                                            {
                                                SaveGroupEventMessage(response.GroupChangedNotification.GroupId, $"{actedfriend.DisplayName} has made you admin", String.Empty, ((PushedEvent)response.GroupChangedNotification).CreatedAt.GetDateTimeOffset());
                                            }
                                            else
                                            {
                                                SaveGroupEventMessage(response.GroupChangedNotification.GroupId, $"{actedfriend.DisplayName} removed you as admin", String.Empty, ((PushedEvent)response.GroupChangedNotification).CreatedAt.GetDateTimeOffset());
                                            }
                                        }
                                        else
                                        {
                                            var otherUser = RealmDatabase.GetFriend(participant.UserId, _accountId);
                                            if(otherUser != null)
                                            {
                                                if (participant.IsAdmin)
                                                {
                                                    // The two parts are joined by SaveGroupEventMessage.
                                                    // For example, actor "Ana" and target "Ben" give
                                                    // "Ana has made Ben as admin".
                                                    SaveGroupEventMessage(response.GroupChangedNotification.GroupId, $"{actedfriend.DisplayName} has made ", $"{otherUser.DisplayName} as admin", ((PushedEvent)response.GroupChangedNotification).CreatedAt.GetDateTimeOffset());
                                                }
                                                else
                                                {
                                                    SaveGroupEventMessage(response.GroupChangedNotification.GroupId, $"{actedfriend.DisplayName} removed ", $"{otherUser.DisplayName} as admin", ((PushedEvent)response.GroupChangedNotification).CreatedAt.GetDateTimeOffset());
                                                }

                                            }
                                            

                                        }
                                    }

                                    // Subscribers get one message per matching participant with
                                    // ChangesType.Remove, not the admin type, and with the
                                    // still-empty list.
                                    foreach (var actor in GroupInfoSubscribers)
                                    {
                                        actor.Tell(new UpdateGroupInfo(response.GroupChangedNotification.GroupId, Errors.Success, ChangesType.Remove, friends));
                                    }
                                }
                            }

                            break;

                        // A member left or was removed: the row goes and the group's chat tells of it.
                        case ChangesType.Exited:
                        case ChangesType.Removed:
                            // Rows of leaving members are deleted, and their ids are gathered so
                            // that subscribers get a single message after the loop. For example,
                            // if A and B are listed and only A has a row, the list sent is [A].
                            foreach (var participant in response.GroupChangedNotification.Participants)
                            {
                                var groupparticipant = realm.All<GroupParticipants>().Where(f =>
                                    f.GroupId == response.GroupChangedNotification.GroupId &&
                                    f.FriendId == participant.UserId).SingleOrDefault();

                                if (groupparticipant != null)
                                {
                                    realm.Write(() =>
                                    {
                                        realm.Remove(groupparticipant);
                                    });
                                    friends.Add(participant.UserId);
                                    // Passes "you" when this account is the one leaving. Otherwise
                                    // it passes the participant's name as sent in the
                                    // notification, not the locally stored display name.
                                    AddMessageToRecents(response.GroupChangedNotification, participant.UserId != _accountId ? participant.Name : "you", true);
                                }
                            }
                            foreach (var actor in GroupInfoSubscribers)
                            {
                                actor.Tell(new UpdateGroupInfo(response.GroupChangedNotification.GroupId, Errors.Success, ChangesType.Remove, friends));
                            }
                            break;
                        case ChangesType.Delete:
                            // On delete, existing rows are kept and re-marked InGroup rather than
                            // removed. Subscribers are told once per matching participant.
                            foreach (var participant in response.GroupChangedNotification.Participants)
                            {
                                var groupparticipant = realm.All<GroupParticipants>().Where(f =>
                                    f.GroupId == response.GroupChangedNotification.GroupId &&
                                    f.FriendId == participant.UserId).SingleOrDefault();


                                if (groupparticipant != null)
                                {
                                    realm.Write(() =>
                                    {
                                        realm.Add(new GroupParticipants
                                        {
                                            FriendId = participant.UserId,
                                            GroupId = response.GroupChangedNotification.GroupId,
                                            InGroup = true,
                                            IsAdmin = participant.IsAdmin
                                        }, true);
                                    });

                                    foreach (var actor in GroupInfoSubscribers)
                                    {
                                        actor.Tell(new UpdateGroupInfo(response.GroupChangedNotification.GroupId, Errors.Success, ChangesType.Delete, friends));
                                    }
                                }
                            }
                            // The "Group deleted by" message and the deleted flag depend on
                            // resolving the acting user. If that user is unknown, neither happens,
                            // but the friend subscribers below are still told.
                            var actionuser = RealmDatabase.GetFriend(response.GroupChangedNotification.AddOrRemoveBy, _accountId);
                            if(actionuser != null)
                            {
                                SaveGroupEventMessage(response.GroupChangedNotification.GroupId, "Group deleted by ", actionuser.DisplayName, ((PushedEvent)response.GroupChangedNotification).CreatedAt.GetDateTimeOffset());

                                // The group itself is stored as a Friend keyed by the group id.
                                // Its IsGroupDeleted flag is what marks the group as gone locally.
                                Friend groupfriend = RealmDatabase.GetFriend(response.GroupChangedNotification.GroupId, _accountId);
                                if(groupfriend != null)
                                {
                                    realm.Write(() =>
                                    {
                                        groupfriend.IsGroupDeleted = true;
                                    });
                                }
                                
                            }
                            if (FriendSubscribers.ContainsKey(response.GroupChangedNotification.GroupId))
                            {
                                foreach (var actor in FriendSubscribers[response.GroupChangedNotification.GroupId])
                                {
                                    actor.Tell(new GroupParticipantDetails(response.GroupChangedNotification.GroupId, GroupActionType.Deleted));
                                }
                            }
                            break;
                    }

                }
                // The relative path resolves to a sibling actor named "connection" under the same
                // parent. Tell does not wait, and if no actor is there the ack goes to dead
                // letters.
                var actorSelection = Context.ActorSelection($"../connection");
                actorSelection.Tell(new SendGroupChangedEventAck(new List<string> { response.GroupChangedNotification.EventId }));
            }
            catch (Exception ex)
            {
                _log.Error("Exception Handle Group Change Notifications,message:{0}", ex.Message);
            }
        }

        /// <summary>
        /// Builds a GroupEvent message from the notification and upserts it. It then asks this
        /// actor to update recents with the text. Any exception, including a failed lookup or
        /// write, is swallowed by the empty catch, so nothing is saved and nothing is reported.
        /// </summary>
        private void AddMessageToRecents(GroupChangedNotificationV1 groupChangedNotification, string displayName, bool groupExists,string groupAdminDisplayName = "")
        {
            try
            {
                // The message appears to come from the group: the sender is the group id and the
                // sender name is the group name. Each call gets a fresh GUID token, so replays of
                // the same event add separate messages.
                var message = new Models.Message
                {
                    MessageToken = Guid.NewGuid().ToString(),
                    CreatedAt = groupChangedNotification.CreatedAt.GetDateTimeOffset(),
                    GroupId = groupChangedNotification.GroupId,
                    EvaporateTime = 0,
                    Sender = groupChangedNotification.GroupId,
                    SenderName = groupChangedNotification.Name,
                    Recipient = _accountId,
                    RecipientName = new AccountSettings(_accountId).DisplayName,
                    Thumbnail = null,
                    Type = MessageType.GroupEvent
                };

                var realm = RealmDatabase.GetInstance(_accountId);
                var actionUserName = groupChangedNotification.AddOrRemoveBy;
                var personName = string.Empty;
                // Resolves the acting user's display name. It stays empty when the actor is not a
                // stored friend, and later branches test for that empty value.
                var member = realm.All<Friend>().Where(x => x.UserId == actionUserName).SingleOrDefault();

                if (member != null)
                {
                    personName = member.DisplayName;
                }

                // When groupExists is false, the "created group" text is used whatever the change
                // type.
                if (!groupExists)
                {
                    message.Text = $"{groupAdminDisplayName} created group {groupChangedNotification.Name}";
                }
                else
                {
                    // Only the Add, Delete, Exited and Remove types set Text. The Removed type,
                    // which the caller also routes here, matches no case and leaves Text unset.
                    switch (groupChangedNotification.Type)
                    {
                        case ChangesType.Add:
                            if (groupChangedNotification.AddOrRemoveBy == _accountId)
                            {
                                message.Text = $"You added {displayName}";
                            }
                            else
                            {
                                if (personName != string.Empty)
                                {
                                    message.Text = $"{personName} added {displayName}";
                                    // This break leaves the switch at once, the same as reaching
                                    // the break after the if.
                                    break;
                                }
                                else
                                {
                                    // Fallback when the actor is not a stored friend. With the
                                    // default argument this gives " added Bob".
                                    message.Text = $"{groupAdminDisplayName} added {displayName}";
                                }
                                    
                            }                            
                            break;

                        case ChangesType.Delete:
                        case ChangesType.Exited:
                            // More than one participant is read as a whole-group deletion. An
                            // empty personName is read as this account having acted.
                            if (groupChangedNotification.Participants.Length > 1)
                            {
                                if (personName == string.Empty)
                                {
                                    message.Text = $"Group deleted by you";
                                }
                                else
                                {
                                    message.Text = $"Group deleted by {personName}";
                                }
                            }
                            else
                            {
                                // With an empty Participants array, index 0 throws here, and the
                                // empty catch drops the message entirely.
                                if (groupChangedNotification.Participants[0].UserId == groupChangedNotification.AddOrRemoveBy)
                                {
                                    // The participant acted on themselves, so the participant
                                    // left. If the actor is not a stored friend, personName is
                                    // empty and the text is just " left ".
                                    if (groupChangedNotification.Participants[0].UserId == _accountId)
                                    {
                                        message.Text = $"You left";
                                    }
                                    else
                                    {
                                        message.Text = $"{personName} left ";
                                    }
                                }
                                else if (groupChangedNotification.AddOrRemoveBy == _accountId)
                                {
                                    message.Text = $"You removed {displayName}";
                                }
                                else
                                {
                                    message.Text = $"{personName} removed {displayName}";
                                }
                            }                            
                            break;

                        case ChangesType.Remove:
                            if (groupChangedNotification.AddOrRemoveBy == _accountId)
                            {
                                message.Text = $"You removed {displayName}";
                            }
                            else
                            {
                                if (personName != string.Empty)
                                {
                                    message.Text = $"{personName} removed {displayName}";
                                    break;
                                }
                                else
                                {
                                    message.Text = $"{groupAdminDisplayName} removed {displayName}";
                                }                                
                            }
                            break;
                    }
                }

                // Upserts by primary key. The fresh GUID token means this always adds a new
                // message.
                realm.Write(() =>
                {
                    realm.Add(message, true);
                });

                // Queued to this actor's own mailbox, so the recents entry is written after this
                // method and the handler that called it have finished.
                Self.Tell(new SaveRecents(groupChangedNotification.GroupId, groupChangedNotification.Name, message.Text, RecentActivityType.New, message.CreatedAt, false, MessageType.GroupEvent));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The "You added" group event for a participant this account added.
        /// </summary>
        private void AddMessageToRecents(AddParticipantsResult groupParticipants, string displayName, bool groupExists, bool isAdmin)
        {
            // The groupExists and isAdmin arguments are not used. The timestamp is the current UTC
            // time, not a server time.
            SaveGroupEventMessage(groupParticipants.GroupId, "You added ", displayName, DateTimeOffset.UtcNow);
        }

        /// <summary>
        /// Joins textmessage and displayName with no separator, so callers put the space at the end
        /// of textmessage. For example, "Group deleted by " plus "Ana" gives "Group deleted by
        /// Ana".
        /// </summary>
        private void SaveGroupEventMessage(string groupId, string textmessage, string displayName, DateTimeOffset dateTime) //This method will tell actor to save message.
        {
            // Two new GUIDs are created, so each call is a distinct message. It is built with
            // status Unsent and with the group id in both the first and the group positions.
            var messsage = new Landatro.CSuite.SharedClient.Messages.Message(Guid.NewGuid().ToString(), groupId, _accountId, textmessage+ displayName, MessageType.GroupEvent,
                dateTime, Guid.NewGuid().ToString(), default(long), false, string.Empty, groupId, MessageStatus.Unsent);

            // Both messages go to this actor's own mailbox in this order. Akka keeps that order
            // from one sender to one receiver, so SaveMessage is handled before SaveRecents.
            Self.Tell(new SaveMessage(messsage));

            // The joined text is passed both as the recents title and as the message text.
            // AddMessageToRecents passes the group name in the title position instead.
            Self.Tell(new SaveRecents(groupId, textmessage+ displayName, messsage.Text, RecentActivityType.New, messsage.CreatedAt, false, messsage.Type));
        }

        /// <summary>
        /// Stores the incoming file's record and then asks the cloud storage actor to download it.
        /// It uses the command's account, not _accountId.
        /// </summary>
        public void HandleDownloadIncommingFile(DownloadIncommingFile command)
        {
            FileItem fileItem = null;
            var realm = RealmDatabase.GetInstance(command.Account);
            realm.Write(() =>
            {
                // Add with update set to false throws if an item with the same primary key exists.
                // When that happens, no subscriber is told and no download is requested.
                fileItem = realm.Add(command.FileItem, false);
            });

            foreach (var subscriber in FilesSubscribers)
            {
                // Subscribers are told about the parent of the file, which is what a listing would
                // refresh.
                subscriber.Tell(new FileItemUpdated(command.FileItem.Parent));
            }

            // The relative path resolves to the sibling actor named "cloudStorage". The request is
            // sent without waiting, tagged as a chat file, and carries the command's decrypt flag.
            var actorSelection = Context.ActorSelection($"../cloudStorage");
            actorSelection.Tell(new DownloadFile(command.FileItem.FileId, command.BlobName, command.DestinationPath, command.Size, FileItemType.Chat, command.Decrypt));
        }

        /// <summary>
        /// Flips the friend's IsFavourite flag each time it is called, so two calls restore the
        /// first value. An unknown user id changes nothing.
        /// </summary>
        public void HandleUpdateFavouriteUserStatusObj(string UserId)
        {
            
            var realm = RealmDatabase.GetInstance(_accountId);
            
            var theFriend = RealmDatabase.GetFriend(UserId, _accountId);

            if (theFriend != null)
            {
                // Changes to Realm objects must happen inside a write transaction. If Commit is
                // not reached, disposing the transaction rolls the change back.
                using (var trans = realm.BeginWrite())
                {
                    if (theFriend.IsFavourite == false)
                    {
                        theFriend.IsFavourite = true;
                    }
                    else
                    {
                        theFriend.IsFavourite = false;
                    }
                    trans.Commit();
                }
            }
        }
    }
}
