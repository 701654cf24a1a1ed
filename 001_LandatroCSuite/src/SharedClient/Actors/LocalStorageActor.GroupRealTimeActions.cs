/*
 * Keeps the signed-in account's local Realm store in step with group changes: participants
 * joining, leaving, being removed or promoted, group renames, group deletion, notification toggles
 * and avatar state. The constructor registers Akka handlers that apply live messages inside Realm
 * write transactions. Most of them record a readable group event through SaveGroupEventMessage,
 * and several tell the sender LocalSaveCompleted with the affected user ids. Many also call
 * StoreGroupUpdation so that subscribers reload the group. HandleEditGroupRealTimeActions replays
 * stored GroupStorageRequest entries outside message handling: it builds an instance, hands it an
 * AccountContext and account id, and switches on the request type. Groups are stored as Friend
 * rows whose UserId is the group id, so the group-level flags live on that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Supplies UserId for the local user and AccountDispatcher for forwarding. It is assigned
        /// either by ReceiveAny or by HandleEditGroupRealTimeActions. Most handlers dereference it,
        /// so it must be set before they run.
        /// </summary>
        private AccountContext context;

        /// <summary>
        /// Registers one handler per message type. Akka tries handlers in registration order, so
        /// the ReceiveAny at the end only receives messages that no typed handler above matched.
        /// </summary>
        public LocalStorageActor(IActorRef unused)
        {
            ///Friends Storage request
            ReceiveAsync<SaveFriendsListMessage>(async msg =>
            {
                // Asks the sender for an AddFriendsMessageResult by sending back the same message.
                // A null timeout falls back to the Ask default. Awaiting inside ReceiveAsync keeps
                // this actor from processing further messages until the reply arrives.
                await Sender.Ask<AddFriendsMessageResult>(msg, null).ContinueWith(task =>
                {
                    if (task.IsCompleted)
                    {
                        var result = task.Result;
                    }
                });
            });

            ///Groups Storage request
            //// Used to store group in local storage
            ReceiveAsync<SaveUserGroupMessage>(async msg =>
            {
                // Same Ask pattern as the friends request. When the reply is not null, it is
                // persisted offline through RealmDatabase.HandleGroupOfflineSaving under the
                // account id.
                await Sender.Ask<SaveUserGroupResult>(msg, null).ContinueWith(task =>
                {
                    if (task.IsCompleted)
                    {
                        var result = task.Result;

                        if (result != null)
                        {
                            // Fills the account id lazily from context on the first group save, so
                            // context must already be set when this message arrives.
                            if (_accountId == null)
                            {
                                _accountId = context.UserId;
                            }

                            // A fresh RealmDatabase instance is created for each save, and the
                            // result is stored under _accountId.
                            var database = new RealmDatabase();
                            database.HandleGroupOfflineSaving(result, _accountId);
                        }
                    }

                }
                );
            });

            // Adds every friend in SharedUtils.SelectedFriendItems to the group in one
            // asynchronous write. It also records a "You added" event for each selected friend
            // that has a local Friend record, whether or not a new row was inserted for that
            // friend.
            ReceiveAsync<AddParticipantsResult>(async groupParticipants =>
            {
                var friends = new List<string>();
                // The realm is chosen by the current user's id, not by context, so this handler
                // follows whichever user SharedUtils reports.
                var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);

                await realm.WriteAsync(temprealm =>
                {
                    foreach (var resp in SharedUtils.SelectedFriendItems)
                    {
                        // Duplicate guard: a row is inserted only when no row with the same
                        // GroupId and FriendId exists. Example: selected friends A and B, where A
                        // is already a member, results in only B being inserted, but both get an
                        // event if both are known locally.
                        var existingParticipants = realm.All<GroupParticipants>().Where(f => f.GroupId == groupParticipants.GroupId && f.FriendId == resp.FriendId).ToList();
                        if (existingParticipants != null && existingParticipants.Count() == 0)
                        {
                            // New members always start as non-admins. Passing update as false adds
                            // a new object instead of merging it into an existing one.
                            realm.Add(new GroupParticipants()
                            {
                                FriendId = resp.FriendId,
                                GroupId = groupParticipants.GroupId,
                                IsAdmin = false,
                            }, false);
                            friends.Add(resp.FriendId);
                        }

                        // Looks up the friend under _accountId to get a display name. Friends
                        // without a local record get no event.
                        var friend = RealmDatabase.GetFriend(resp.FriendId, _accountId);
                        if (friend != null)
                        {
                            // Stamped with the current UTC time, because this result carries no
                            // notification time.
                            SaveGroupEventMessage(groupParticipants.GroupId, "You added ", friend.DisplayName, DateTimeOffset.UtcNow);
                        }
                    }
                });
            });

            // Handles a leave result: deletes the leaver's participant row and, when the leaver is
            // the local user, marks the group's own Friend row as deleted.
            Receive<LeaveGroupResult>(leavegroupargs =>
            {
                var friends = new List<string>();
                var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                // The lookup runs outside a transaction. Only the removal below needs a write.
                var existedRecord = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == leavegroupargs.GroupId && p.FriendId == leavegroupargs.LeftByUserId);

                if (existedRecord != null)
                {
                    realm.Write(() =>
                    {
                        realm.Remove(existedRecord);
                        friends.Add(leavegroupargs.LeftByUserId);
                    });
                }

                // Only the local user leaving hides the group itself. Another member leaving
                // changes only the participant list.
                if (leavegroupargs.LeftByUserId == context.UserId)
                {
                    // The group is found among Friend rows by matching UserId to the group id.
                    var groupFriend = realm.All<Friend>().FirstOrDefault(p => p.UserId == leavegroupargs.GroupId);
                    if (groupFriend != null)
                    {
                        realm.Write(() =>
                        {
                            groupFriend.IsGroupDeleted = true;
                        });
                    }
                }
            });

            ///RealTime Group operations
            Receive<EditGroupName>(msg =>
            {
                // Renames the group in one transaction across the three places its name is stored:
                // the group's Friend row, its RecentActivity entry, and a FileItem. Each update is
                // skipped when its record is missing.
                SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);

                        var friends = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.GroupId);
                        string oldGroupName = "";
                        if (friends != null)
                        {
                            oldGroupName = friends.DisplayName;
                            friends.DisplayName = msg.NewGroupName;
                        }

                        // RecentActivity rows point at the group through FriendId.
                        var recents = realm.All<RecentActivity>().FirstOrDefault(p => p.FriendId == msg.GroupId);

                        if (recents != null)
                        {
                            recents.DisplayName = msg.NewGroupName;
                        }

                        // The FileItem for a group is matched by a FilePath equal to the group id.
                        var fileItem = realm.All<FileItem>().FirstOrDefault(p => p.FilePath == msg.GroupId);
                        if (fileItem != null)
                        {
                            fileItem.Name = msg.NewGroupName;
                        }
                    });

                // Runs after Write returns, so subscribers are told once the rename has been
                // committed.
                StoreGroupUpdation(msg.GroupId);
            });

            Receive<EditGroupActionNotificationMessage>(msg =>
            {
                // Applies an admin change, a leave or a kick inside one transaction.
                // GroupRealTimeAction arrives as an int and is compared with each
                // GroupRealTimeActions value converted to int. Any other value leaves the write
                // empty.
                SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId).Write(() =>
                    {
                        // MakeAdmin and RemoveAdmin share this branch. The stored flag comes from
                        // msg.MakeAdmin, not from which of the two actions was sent.
                        if (msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.RemoveAdmin) || msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.MakeAdmin))
                        {
                            var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                            var groupparticipant = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.GroupId && p.FriendId == msg.UserId);
                            if (groupparticipant != null)
                            {
                                groupparticipant.IsAdmin = msg.MakeAdmin;
                            }

                            // The event needs the subject's display name, so nothing is logged
                            // when the subject is not a local friend. The admin flag above is
                            // still updated.
                            var friend = RealmDatabase.GetFriend(msg.UserId, _accountId);
                            string actionUserName;
                            if (friend != null)
                            {
                                string value;
                                // Picks the verb from the flag. Note that each verb already ends
                                // with a space.
                                if (msg.MakeAdmin == true)
                                {
                                    value = "made ";
                                }
                                else
                                {
                                    value = "dismissed ";
                                }

                                // Chooses the actor label. It is "me" when users act on
                                // themselves. Otherwise it is the actor's local display name,
                                // falling back to the name sent in the message. Example: actor
                                // "Ana", verb "made " and subject "Ben" give the prefix "Ana made
                                // " and the name "Ben".
                                if (msg.UserId != msg.ActionUserId)
                                {
                                    var actionFriend = RealmDatabase.GetFriend(msg.ActionUserId, _accountId);
                                    if (actionFriend == null)
                                    {
                                        actionUserName = msg.ActionUserName;
                                    }
                                    else
                                    {
                                        actionUserName = actionFriend.DisplayName;
                                    }
                                }
                                else
                                {
                                    actionUserName = "me";
                                }
                                SaveGroupEventMessage(msg.GroupId, actionUserName + " " + value, friend.DisplayName, msg.RealTimeNotificationTime);
                            }
                        }

                        else if (msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.LeaveGroup))
                        {
                            // Leave branch: the subject is looked up directly in the Friend table
                            // here, rather than through RealmDatabase.GetFriend.
                            string actionUserName;

                            var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                            var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.UserId);

                            // Same actor labelling as the admin branch, except that the self case
                            // reads "you".
                            if (msg.UserId != msg.ActionUserId)
                            {
                                var actionFriend = RealmDatabase.GetFriend(msg.ActionUserId, _accountId);
                                if (actionFriend == null)
                                {
                                    actionUserName = msg.ActionUserName;
                                }
                                else
                                {
                                    actionUserName = actionFriend.DisplayName;
                                }
                            }
                            else
                            {
                                actionUserName = "you";
                            }
                            var friends = new List<string>();
                            // Remove a group Particpant from local database
                            var groupparticipant = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.GroupId && p.FriendId == msg.UserId);
                            // The id is collected only when a row was actually deleted, so the
                            // notification below depends on that removal.
                            if (groupparticipant != null)
                            {
                                realm.Remove(groupparticipant);
                                friends.Add(msg.UserId);
                            }

                            // For another member leaving, this logs "<actor> left <subject>" and
                            // reports the change. When the local user is the subject, the group's
                            // chat activity is removed instead and no event is logged.
                            if (msg.UserId != context.UserId)
                            {
                                if (friend != null)
                                {
                                    SaveGroupEventMessage(msg.GroupId, actionUserName + " left ", friend.DisplayName, msg.RealTimeNotificationTime);
                                }

                                // Example: Ben leaves and his row existed, so FriendIds becomes
                                // [Ben, local user]. If Ben had no row, nothing is sent.
                                if (friends.Count > 0)
                                {
                                    friends.Add(context.UserId);
                                    // Still inside the synchronous handler, so Sender refers to
                                    // whoever sent this message.
                                    Sender.Tell(new LocalSaveCompleted
                                    {
                                        FriendIds = friends
                                    });
                                }
                            }

                            else
                            {
                                RealmDatabase.HandleRemovingChatActivity(_accountId, msg.GroupId);
                            }

                        }

                        else if (msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.KickParticipants))
                        {
                            // Save the Deleted log into local
                            var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                            // Kick branch: only logs the event. The participant row is not touched
                            // here.
                            var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.UserId);

                            // Skipped when the local user did the kicking, or when the kicked user
                            // is unknown locally.
                            if (msg.ActionUserId != context.UserId && friend != null)
                            {
                                SaveGroupEventMessage(msg.GroupId, "removed ", friend.DisplayName, msg.RealTimeNotificationTime);
                            }
                        }
                    });


            });

            // Removes one participant and records who removed them, then reports the change or,
            // for the local user, hides the group.
            Receive<RemoveRealTimeGroupParticipantMessage>(msg =>
            {
                SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                        // Looked up and removed in the same transaction.
                        var existedRecord = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.GroupId && p.FriendId == msg.UserId);

                        var friends = new List<string>();

                        if (existedRecord != null)
                        {
                            realm.Remove(existedRecord);
                            friends.Add(msg.UserId);

                            // This looks up the actor, not the removed user. The subject's name
                            // comes from msg.UserName, so it is logged even when the removed user
                            // is not a local friend.
                            var friend = RealmDatabase.GetFriend(msg.ActionUserId, _accountId);
                            string actionUserName;
                            if (friend != null)
                            {
                                // The label is the actor's display name, or "you" when users
                                // removed themselves. The event is logged only when the actor is
                                // known locally.
                                if (msg.ActionUserId != msg.UserId)
                                {
                                    actionUserName = friend.DisplayName;
                                }
                                else
                                {
                                    actionUserName = "you";
                                }
                                SaveGroupEventMessage(msg.GroupId, actionUserName + " left ", msg.UserName, msg.NotificationTime);
                            }


                        }
                        // When the local user is removed, the group row is marked deleted and its
                        // chat activity is removed.
                        if (msg.UserId == context.UserId)
                        {

                            var groupFriend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.GroupId);
                            if (groupFriend != null)
                            {
                                groupFriend.IsGroupDeleted = true;
                            }
                            RealmDatabase.HandleRemovingChatActivity(_accountId, msg.GroupId);
                            // The return leaves only the write lambda. The transaction still
                            // commits, and StoreGroupUpdation below still runs, but no
                            // LocalSaveCompleted is sent.
                            return;
                        }

                        // Example: removing Ben's existing row sends FriendIds [Ben, local user].
                        // If the row did not exist, nothing is sent.
                        if (friends.Count > 0)
                        {
                            friends.Add(context.UserId);
                            Sender.Tell(new LocalSaveCompleted
                            {
                                FriendIds = friends
                            });
                        }

                    });

                // Notifies subscribers after the commit on every path, including the local-user
                // case.
                StoreGroupUpdation(msg.GroupId);

            });
            // Inserts a non-admin participant row for the added user, then reports the change and
            // logs an "added" event.
            Receive<AddRealTimeGroupParticipantMessage>(msg =>
            {
                SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                        // Unlike the AddParticipantsResult handler, this insert does not first
                        // check for an existing row.
                        realm.Add(new GroupParticipants()
                        {
                            FriendId = msg.UserId,
                            GroupId = msg.GroupId,
                            IsAdmin = false,
                        }, false);
                        // Called inside the write lambda here, so the notification is sent before
                        // this transaction commits.
                        StoreGroupUpdation(msg.GroupId);

                        // Always reports both the local user and the added user. The list is built
                        // with two entries, so the send below always happens.
                        var friends = new List<string> { context.UserId, msg.UserId };
                        if (friends.Count > 0)
                        {
                            // Context.Sender and Sender refer to the same sender of the current
                            // message.
                            Context.Sender.Tell(new LocalSaveCompleted
                            {
                                FriendIds = friends
                            });

                        }

                        // The event needs the added user's local display name. The actor label
                        // follows the same fallback order as the other handlers: "you" when
                        // self-added, otherwise the actor's local name, otherwise
                        // msg.ActionUserName.
                        var friend = RealmDatabase.GetFriend(msg.UserId, _accountId);
                        string actionUserName;
                        if (friend != null)
                        {
                            if (msg.ActionUserId != msg.UserId)
                            {
                                var actionFriend = RealmDatabase.GetFriend(msg.ActionUserId, _accountId);
                                if (actionFriend == null)
                                {
                                    actionUserName = msg.ActionUserName;
                                }
                                else
                                {
                                    actionUserName = actionFriend.DisplayName;
                                }
                            }
                            else
                            {
                                actionUserName = "you";
                            }
                            SaveGroupEventMessage(msg.GroupId, actionUserName + " added ", friend.DisplayName, msg.NotificationTime);
                        }

                    });

            });

            // Removes a participant without logging an event. Apart from that, it follows the same
            // local-user and reporting rules as RemoveRealTimeGroupParticipantMessage.
            Receive<GroupChatParticipant>(msg =>
            {
                SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                        var groupparticipant = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.GroupId && p.FriendId == msg.UserId);

                        var friends = new List<string>();

                        if (groupparticipant != null)
                        {
                            realm.Remove(groupparticipant);
                            friends.Add(msg.UserId);
                        }
                        if (msg.UserId == context.UserId)
                        {
                            var groupFriend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.GroupId);
                            if (groupFriend != null)
                            {
                                groupFriend.IsGroupDeleted = true;
                            }
                            RealmDatabase.HandleRemovingChatActivity(_accountId, msg.GroupId);
                            // Exits only the lambda. The write commits and the StoreGroupUpdation
                            // after it still runs.
                            return;
                        }

                        if (friends.Count > 0)
                        {
                            friends.Add(context.UserId);
                            Sender.Tell(new LocalSaveCompleted
                            {
                                FriendIds = friends
                            });
                        }
                    });
                // Runs after the transaction on every path.
                StoreGroupUpdation(msg.GroupId);
            });

            // Sets a participant's admin flag. ActionId carries the group id and FriendId carries
            // the participant.
            Receive<MessageRequest>(msg =>
            {
                SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                        // Matches on GroupId equal to ActionId, so a message whose ActionId is not
                        // a group id finds no row.
                        var groupparticipent = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.ActionId && p.FriendId == msg.FriendId);

                        var friends = new List<string>();

                        if (groupparticipent != null)
                        {
                            groupparticipent.IsAdmin = msg.IsAdmin;
                            friends.Add(msg.FriendId);
                        }
                        if (msg.FriendId == context.UserId)
                        {
                            // When the current user's own entry is the subject, only the admin
                            // flag changes and the notification step is skipped.
                            return;
                        }

                        // Sends [participant, local user] only when a row was found and the
                        // participant is not the local user.
                        if (friends.Count > 0)
                        {
                            friends.Add(context.UserId);
                            Sender.Tell(new LocalSaveCompleted
                            {
                                FriendIds = friends
                            });
                        }
                    });
                // Subscribers are notified even when no row matched.
                StoreGroupUpdation(msg.ActionId);
            });

            // Deletes a whole group locally: removes every participant row, marks the group's
            // Friend row as deleted, and echoes the message back to the sender with the removed
            // ids filled in.
            Receive<RemoveGroupResult>(msg =>
            {
                SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(SharedUtils.CurrentUser.UserId);
                        // ToList copies the matches first, so rows are removed while iterating
                        // over a list rather than over live query results.
                        var groupparticipants = realm.All<GroupParticipants>().Where(p => p.GroupId == msg.GroupId).ToList();

                        var friends = new List<string>();
                        if (groupparticipants != null)
                        {
                            foreach (var item in groupparticipants)
                            {
                                friends.Add(item.FriendId);
                                realm.Remove(item);
                            }
                        }
                        var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.GroupId);
                        if (friend != null)
                        {
                            friend.IsGroupDeleted = true;
                        }
                        // The received message object itself is modified and returned to Sender,
                        // carrying the ids of every participant that was removed.
                        msg.FriendIds = friends;
                        Sender.Tell(msg);
                    });
                StoreGroupUpdation(msg.GroupId);
            });

            // ReceiveAny is registered after every typed handler. Storage requests are forwarded
            // to the account's dispatcher.
            ReceiveAny(msg =>
            {
                // Storage requests are forwarded when a context with a dispatcher already exists.
                // The declared pattern variable is not read.
                if (context?.AccountDispatcher != null && (msg is StorageRequest message || msg is GroupStorageRequest))
                {
                    context.AccountDispatcher.Tell(msg);
                }
                else
                {
                    if (SharedUtils.CurrentUser != null)
                    {
                        // Any other case, including the first message before context is set,
                        // reloads context from SharedUtils.UserContexts, keyed by CurrentUser.Id,
                        // and forwards the message whatever its type. With no current user the
                        // message is dropped, and because ReceiveAny has accepted it, it is not
                        // marked as unhandled.
                        context = SharedUtils.UserContexts[SharedUtils.CurrentUser.Id];
                        context.AccountDispatcher.Tell(msg);
                    }
                }
            });
        }

        /// <summary>
        /// Offline saved events
        /// </summary>
        public static void HandleEditGroupRealTimeActions(GroupStorageRequest message, AccountContext context)
        {
            // The instance is built directly rather than through an actor system. Only its helper
            // methods are used. Setting context and _accountId lets StoreGroupUpdation,
            // SaveGroupEventMessage, ListOfParticipantsGroup and SaveFriend work for this account.
            // Realms come from context.UserId, so replay can target an account other than
            // SharedUtils.CurrentUser.
            LocalStorageActor localStorageActor = new LocalStorageActor((IActorRef)null);
            localStorageActor.context = context;
            localStorageActor._accountId = context.UserId;

            // ArgsObject is cast to the type that matches each request type. A mismatched object
            // throws InvalidCastException.
            switch (message.GroupStorageRequestType)
            {
                // Same three-place rename as the live EditGroupName handler. Here the records are
                // read before the transaction and modified inside it.
                case GroupStorageRequestType.UpdateGroupName:
                    {
                        var editGroupStatus = (EditGroupName)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);

                        var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == editGroupStatus.GroupId);
                        string oldGroupName = "";

                        var recents = realm.All<RecentActivity>().FirstOrDefault(p => p.FriendId == editGroupStatus.GroupId);

                        // AsEnumerable moves the FilePath comparison into memory, so every
                        // FileItem is enumerated instead of the match being filtered by Realm.
                        var fileItem = realm.All<FileItem>().AsEnumerable().FirstOrDefault(p => p.FilePath == editGroupStatus.GroupId);

                        realm.Write(() =>
                        {
                            if (friend != null)
                            {
                                oldGroupName = friend.DisplayName;
                                friend.DisplayName = editGroupStatus.NewGroupName;
                            }

                            if (recents != null)
                            {
                                recents.DisplayName = editGroupStatus.NewGroupName;
                            }

                            if (fileItem != null)
                            {
                                fileItem.Name = editGroupStatus.NewGroupName;
                            }
                        });

                        // Notifies subscribers after the rename has been committed.
                        localStorageActor.StoreGroupUpdation(editGroupStatus.GroupId);
                    }
                    break;
                case GroupStorageRequestType.AddRealTimeGroupParticipant:
                    // Replays an addition by inserting the row only. Unlike the live handler, no
                    // event is logged and no LocalSaveCompleted is sent.
                    SharedUtils.RealmFactory.get(context.UserId).Write(() =>
                    {
                        var msg = (AddRealTimeGroupParticipantMessage)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);
                        realm.Add(new GroupParticipants()
                        {
                            FriendId = msg.UserId,
                            GroupId = msg.GroupId,
                            IsAdmin = false,
                        }, false);

                        // Called inside the transaction, before it commits.
                        localStorageActor.StoreGroupUpdation(msg.GroupId);
                    });
                    break;
                case GroupStorageRequestType.EditGroupActionNotificationMessage:
                    // Same branches as the live EditGroupActionNotificationMessage handler, with
                    // names and realms taken from context.UserId instead of _accountId and the
                    // current user.
                    SharedUtils.RealmFactory.get(context.UserId).Write(() =>
                    {
                        var msg = (EditGroupActionNotificationMessage)message.ArgsObject;

                        if (msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.RemoveAdmin) || msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.MakeAdmin))
                        {
                            var realm = SharedUtils.RealmFactory.get(context.UserId);
                            var groupparticipant = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.GroupId && p.FriendId == msg.UserId);
                            if (groupparticipant != null)
                            {
                                groupparticipant.IsAdmin = msg.MakeAdmin;
                            }

                            // Events are logged only for subjects who are local friends. The label
                            // is "me" for self-actions, otherwise the actor's local name, falling
                            // back to msg.ActionUserName.
                            var friend = RealmDatabase.GetFriend(msg.UserId, context.UserId);
                            string actionUserName;
                            if (friend != null)
                            {
                                string value;
                                if (msg.MakeAdmin == true)
                                {
                                    value = "made ";
                                }
                                else
                                {
                                    value = "dismissed ";
                                }

                                if (msg.UserId != msg.ActionUserId)
                                {
                                    var actionFriend = RealmDatabase.GetFriend(msg.ActionUserId, context.UserId);
                                    if (actionFriend == null)
                                    {
                                        actionUserName = msg.ActionUserName;
                                    }
                                    else
                                    {
                                        actionUserName = actionFriend.DisplayName;
                                    }
                                }
                                else
                                {
                                    actionUserName = "me";
                                }
                                localStorageActor.SaveGroupEventMessage(msg.GroupId, actionUserName + " " + value, friend.DisplayName, msg.RealTimeNotificationTime);
                            }
                        }

                        else if (msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.LeaveGroup))
                        {
                            string actionUserName;

                            var realm = SharedUtils.RealmFactory.get(context.UserId);
                            var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.UserId);

                            // The actor label is "you" when the subject left on their own.
                            if (msg.UserId != msg.ActionUserId)
                            {
                                var actionFriend = RealmDatabase.GetFriend(msg.ActionUserId, context.UserId);
                                if (actionFriend == null)
                                {
                                    actionUserName = msg.ActionUserName;
                                }
                                else
                                {
                                    actionUserName = actionFriend.DisplayName;
                                }
                            }
                            else
                            {
                                actionUserName = "you";
                            }
                            var friends = new List<string>();
                            // Remove a group Particpant from local database
                            var groupparticipant = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.GroupId && p.FriendId == msg.UserId);
                            if (groupparticipant != null)
                            {
                                realm.Remove(groupparticipant);
                                friends.Add(msg.UserId);
                            }

                            // Another member leaving logs "<actor> left <subject>". The local user
                            // leaving removes the group's chat activity instead.
                            if (msg.UserId != context.UserId)
                            {
                                if (friend != null)
                                {
                                    localStorageActor.SaveGroupEventMessage(msg.GroupId, actionUserName + " left ", friend.DisplayName, msg.RealTimeNotificationTime);
                                }

                                var localStorageActorTask = localStorageActor.ListOfParticipantsGroupAsync(msg.GroupId);

                                var groupParticipants = localStorageActor.ListOfParticipantsGroup(msg.GroupId);

                                // No LocalSaveCompleted is sent on this path.
                                if (friends.Count > 0)
                                {
                                    friends.Add(context.UserId);
                                }
                            }
                            else
                            {
                                RealmDatabase.HandleRemovingChatActivity(context.UserId, msg.GroupId);
                            }

                        }

                        else if (msg.GroupRealTimeAction == Convert.ToInt32(GroupRealTimeActions.KickParticipants))
                        {
                            // Save the Deleted log into local
                            var realm = SharedUtils.RealmFactory.get(context.UserId);
                            // As in the live kick branch, only the event is recorded. It is
                            // skipped when the local user did the kicking or the kicked user is
                            // unknown locally.
                            var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.UserId);

                            if (msg.ActionUserId != context.UserId && friend != null)
                            {
                                localStorageActor.SaveGroupEventMessage(msg.GroupId, "removed ", friend.DisplayName, msg.RealTimeNotificationTime);
                            }
                        }
                    });
                    break;
                case GroupStorageRequestType.RemoveRealTimeGroupParticipant:
                    // Same removal rules as the live handler, but without an early return, so
                    // StoreGroupUpdation runs inside the transaction in every case.
                    SharedUtils.RealmFactory.get(context.UserId).Write(() =>
                    {
                        var msg = (RemoveRealTimeGroupParticipantMessage)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);
                        var existedRecord = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == msg.GroupId && p.FriendId == msg.UserId);

                        var friends = new List<string>();
                        if (existedRecord != null)
                        {
                            realm.Remove(existedRecord);
                            friends.Add(msg.UserId);

                            // The event label uses the actor's name, or "you" for self-removal.
                            // The subject is msg.UserName, and the event is logged only when the
                            // row existed and the actor is known locally.
                            var friend = RealmDatabase.GetFriend(msg.ActionUserId, context.UserId);
                            string actionUserName;
                            if (friend != null)
                            {
                                if (msg.ActionUserId != msg.UserId)
                                {
                                    actionUserName = friend.DisplayName;
                                }
                                else
                                {
                                    actionUserName = "you";
                                }
                                localStorageActor.SaveGroupEventMessage(msg.GroupId, actionUserName + " left ", msg.UserName, msg.NotificationTime);
                            }

                        }
                        // When the local user was removed, the group row is marked deleted and its
                        // chat activity is removed.
                        if (msg.UserId == context.UserId)
                        {
                            var groupFriend = realm.All<Friend>().FirstOrDefault(p => p.UserId == msg.GroupId);
                            if (groupFriend != null)
                            {
                                groupFriend.IsGroupDeleted = true;
                            }
                            RealmDatabase.HandleRemovingChatActivity(context.UserId, msg.GroupId);
                        }

                        localStorageActor.StoreGroupUpdation(msg.GroupId);
                    });
                    break;
                case GroupStorageRequestType.KickParticipants:
                    // Removes each listed participant's row and logs "You removed <name>" for each
                    // one known locally, stamped with the current UTC time. The event is logged
                    // even when no row existed.
                    SharedUtils.RealmFactory.get(context.UserId).Write(() =>
                    {
                        var kickParticipants = (KickParticipantsResult)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);

                        var friends = new List<string>();
                        foreach (var participant in kickParticipants.ParticipantIds)
                        {
                            // SingleOrDefault throws if more than one row matches the same group
                            // and participant.
                            var groupparticipant = realm.All<GroupParticipants>().SingleOrDefault(p => p.GroupId == kickParticipants.GroupId && p.FriendId == participant);

                            if (groupparticipant != null)
                            {
                                realm.Remove(groupparticipant);
                                friends.Add(participant);
                            }

                            var participantsfriend = RealmDatabase.GetFriend(participant, context.UserId);
                            if (participantsfriend != null)
                            {
                                localStorageActor.SaveGroupEventMessage(kickParticipants.GroupId, "You removed ", participantsfriend.DisplayName, DateTimeOffset.UtcNow);
                            }
                        }
                    });
                    break;
                // Sets the participant's admin flag from the result. The write runs only when the
                // row exists, and no event or subscriber notification follows.
                case GroupStorageRequestType.MakeOrRemoveAsGroupAdmin:
                    {
                        var response = (MakeOrRemoveAsGroupAdminMessageResult)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);

                        var friends = new List<string>();
                        var isMemberExisted = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == response.Participant.GroupId && p.FriendId == response.Participant.UserId);
                        if (isMemberExisted != null)
                        {
                            realm.Write(() =>
                            {
                                isMemberExisted.IsAdmin = response.Participant.IsAdmin;
                                friends.Add(response.Participant.UserId);
                            });
                        }
                    }
                    break;

                // Replays a group deletion. Unlike the live handler, each participant is removed
                // in its own transaction, and the group flag is set in a separate one.
                case GroupStorageRequestType.RemoveGroupResult:
                    {
                        var removeGroupResult = (RemoveGroupResult)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);

                        var groupparticipants = realm.All<GroupParticipants>().Where(p => p.GroupId == removeGroupResult.GroupId).ToList();

                        var friends = new List<string>();
                        if (groupparticipants != null)
                        {
                            foreach (var item in groupparticipants)
                            {
                                // With one transaction per row, a failure partway through leaves
                                // the earlier removals committed.
                                realm.Write(() =>
                                {
                                    friends.Add(item.FriendId);
                                    realm.Remove(item);
                                });
                            }
                        }
                        var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == removeGroupResult.GroupId);
                        if (friend != null)
                        {
                            realm.Write(() =>
                            {
                                friend.IsGroupDeleted = true;
                            });
                        }
                    }
                    break;
                // Removes the participant row of every user in ChangedObjects that is still stored
                // for the group, using one transaction per row.
                case GroupStorageRequestType.MemberRoleNotificationsResponse:
                    {
                        var response = (GroupChangeNotificationsResponse)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);
                        var friends = new List<string>();
                        foreach (var participant in response.ChangedObjects)
                        {
                            var groupparticipant = realm.All<GroupParticipants>().FirstOrDefault(p => p.GroupId == response.GroupId && p.FriendId == participant.UserId);
                            if (groupparticipant != null)
                            {
                                realm.Write(() =>
                                {
                                    realm.Remove(groupparticipant);
                                    friends.Add(participant.UserId);
                                });
                            }
                        }
                    }
                    break;
                case GroupStorageRequestType.TurnOnGroupsNotificationsResponse:
                    // Turns the group's NotificationsEnabled flag on. The flag lives on the
                    // group's Friend row, and nothing happens when the group is not stored.
                    SharedUtils.RealmFactory.get(context.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(context.UserId);

                        var groupNotification = (GroupChatParticipant)message.ArgsObject;
                        var isGroupInLocalDB = realm.All<Friend>().FirstOrDefault(p => p.UserId == groupNotification.GroupId);
                        if (isGroupInLocalDB != null)
                        {
                            isGroupInLocalDB.NotificationsEnabled = true;
                        }
                    });
                    break;
                case GroupStorageRequestType.TurnOffGroupsNotificationsResponse:
                    // Mirror of the case above, clearing the flag.
                    SharedUtils.RealmFactory.get(context.UserId).Write(() =>
                    {
                        var realm = SharedUtils.RealmFactory.get(context.UserId);

                        var groupNotification = (GroupChatParticipant)message.ArgsObject;
                        var isGroupInLocalDB = realm.All<Friend>().FirstOrDefault(p => p.UserId == groupNotification.GroupId);
                        if (isGroupInLocalDB != null)
                        {
                            isGroupInLocalDB.NotificationsEnabled = false;
                        }
                    });
                    break;


                case GroupStorageRequestType.UpdateGroupAvatarState:
                    {
                        var msg = (UpdateGroupAvatarState)message.ArgsObject;
                        var realm = SharedUtils.RealmFactory.get(context.UserId);
                        // The group id is derived by deleting the prefix. Example: FilePath
                        // "Group-profile-g42" gives "g42". Replace removes every occurrence of the
                        // text, not only a leading one.
                        var friendid = msg.FilePath.Replace("Group-profile-", "");
                        var IsAvatar = msg.IsAvatar;

                        var friend = realm.All<Friend>().FirstOrDefault(p => p.UserId == friendid);
                        if (friend != null)
                        {
                            // Copies the avatar flag onto the group row in a single transaction.
                            realm.Write(() =>
                            {
                                if (IsAvatar)
                                {
                                    friend.IsAvatar = true;
                                }
                                else
                                {
                                    friend.IsAvatar = false;
                                }
                            });

                            // Stores the row again through SaveFriend under the account id, after
                            // the write has committed.
                            localStorageActor.SaveFriend(friend);
                        }
                    }
                    break;

                // Request types without a case are ignored.
                default: break;
            }
        }

        /// <summary>
        /// Tells the group-info and friends subscribers that the group's stored data changed.
        /// </summary>
        private void StoreGroupUpdation(string groupId)
        {
            // A subscriber that appears in both lists receives two identical messages. Every
            // message reports an Update with error NONE for the given group.
            foreach (var subscriber in GroupInfoSubscribers.Concat(FriendsSubscribers))
            {
                subscriber.Tell(new UpdateGroupInfo(groupId, Core.Requests.Errors.NONE, Core.Events.ChangesType.Update));
            }
        }

        private List<GroupParticipants> ListOfParticipantsGroup(string groupId)
        {
            // ToList materializes the participants of the group under _accountId, so _accountId
            // must be set.
            return RealmDatabase.GetGroupParticipants(_accountId, groupId).ToList();
        }

        private System.Threading.Tasks.Task<List<GroupParticipants>> ListOfParticipantsGroupAsync(string groupId)
        {
            // Returns an already completed task. The query runs synchronously on the caller before
            // the task is returned.
            return System.Threading.Tasks.Task.FromResult(ListOfParticipantsGroup(groupId));
        }

        /// <summary>
        /// Stores the friend (update or insert) in the account's store.
        /// </summary>
        private void SaveFriend(Friend friend)
        {
            // Writes into the store for _accountId. Passing update as true adds the friend or
            // updates the existing object with the same primary key.
            var realm = RealmDatabase.GetInstance(_accountId);
            realm.Write(() => realm.Add(friend, true));
        }
    }
}
