/*
 * Handles account, friend, recent-activity, device and chat-message requests for one account,
 * reading and writing the Realm instance that RealmDatabase.GetInstance returns for _accountId.
 * Each handler either replies to Sender, forwards acknowledgements to the sibling "../connection"
 * actor, or notifies one of the subscriber collections (FriendsSubscribers, RecentsSubscribers,
 * per-conversation FriendSubscribers, MessagesSubscribers, EvaporateSubscribers). Some handlers
 * queue follow-up work as messages to Self (DeleteRecents, UpdateMessageStatus, FetchDeviceInfo).
 * The actor processes these only after the current handler returns, so the triggering write has
 * already committed. Database changes go through realm.Write or an explicit BeginWrite/Commit
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Realms;
using Serilog;
using Message = Landatro.CSuite.SharedClient.Models.Message;
using FetchAckType = Landatro.CSuite.SharedClient.Messages.AckType;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Replies with an id-to-name map of every stored Account; an empty store gives an empty
        /// dictionary, and if ids repeated the indexer would keep the last name seen.
        /// </summary>
        private void HandleGetAccounts(GetAccounts message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            var accounts = realm.All<Account>();

            var result = new Dictionary<string, string>();
            if (accounts != null)
                foreach (var item in accounts) result[item.Id] = item.Name;

            Sender.Tell(new Messages.Accounts(result));
        }

        private void HandleAddAccount(AddAccount message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            try
            {
                realm.Write(() =>
                {
                    var newAccount = new Account { Id = message.Id, Name = message.Name };
                    // The false argument asks Realm not to update an existing object, so if
                    // Account has a primary key a duplicate id throws and is reported through the
                    // catch below.
                    realm.Add(newAccount, false);
                });
                // Reached only after the write transaction has committed.
                Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.AccountSaveSuccess, message.Id));
            }
            catch
            {
                Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.AccountSaveFailedWithException,
                    message.Id));
            }
        }

        private void HandleRemoveAccount(RemoveAccount message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            try
            {
                // First throws when no account matches, so an unknown id reaches the catch and is
                // reported as AccountDeleteFailedWithException.
                var account = realm.All<Account>().First(b => b.Id == message.Id);
                if (account != null)
                {
                    // The removal counts only once Commit runs; disposing the transaction without
                    // committing rolls it back.
                    using (var transaction = realm.BeginWrite())
                    {
                        realm.Remove(account);
                        transaction.Commit();
                    }

                    Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.AccountDeleteSuccess, message.Id));
                    return;
                }

                Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.AccountDeleteFailedWithException,
                    message.Id));
            }
            catch
            {
                Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.AccountDeleteFailedWithException,
                    message.Id));
            }
        }

        private async void HandleReceivedFriends(ReceivedFriends message)
        {
            // Self and Context are only usable while the actor is processing a message, so Self is
            // captured here for use after the awaits below, where the continuation may run outside
            // that processing.
            var self = Self;
            var connection = Context.ActorSelection("../connection");

            #region For Temporary

            // On the last page of a non-empty friend list, device info is requested for pending
            // devices and the default groups are created.
            if (message.FriendCount > 0 && message.PageEnd)
            {
                var pendingDevices = RealmDatabase.GetPendingDeviceIds(message.UserGoogleId);
                if (pendingDevices != null && pendingDevices.Any())
                {
                    Self.Tell(new FetchDeviceInfo(pendingDevices.ToList()));
                }


                await RealmDatabase.SetDefaultGroupAsync("Family,Co-Workers,Friends", _accountId);
            }

            #endregion

            // A page is stored only when FriendCount is a multiple of 20 or this is the last page.
            // For example, 40 stores, 35 on a non-final page stores and acknowledges nothing, and
            // 0 passes because 0 % 20 is 0.
            if (0 == (message.FriendCount % 20)
                || message.PageEnd)
            {
                if (message.PageEnd)
                {
                    Console.WriteLine(message.EventIds.Count);
                }

                var realm = RealmDatabase.GetInstance(_accountId);
                try
                {
                    // All friends in the batch go into a single transaction, so one failure rolls
                    // back the whole batch, and the exception is printed and the page is not
                    // acknowledged.
                    realm.Write(() =>
                    {
                        foreach (var frnds in message.Friends)
                        {
                            #region For temporary

                            // A friend is skipped only when neither a Friend nor a User with that
                            // id is already stored.
                            if (!RealmDatabase.FriendExists(frnds.UserId, _accountId))
                                if (!RealmDatabase.UserExists(frnds.UserId, _accountId))
                                    continue;

                            #endregion

                            // The true argument makes Add upsert, so a friend already present is
                            // overwritten rather than causing a failure.
                            realm.Add(new Friend(frnds), true);
                        }
                    });
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return;
                }

                // Acknowledgement follows a successful write. Self pages are acknowledged as
                // received friend pages, History pages as admin events, and any other AckType gets
                // no acknowledgement.
                if (message.PageEnd)
                {
                    if (message.AckType == FetchAckType.Self)
                    {
                        connection
                            .Tell(new SendFriendsReceivedPageAck(message.EventIds));
                    }
                    else if (message.AckType == FetchAckType.History)
                    {
                        connection
                            .Tell(new SendAdminEventAck(message.EventIds));
                    }


                    // Subscribers hear about the change only when the whole friend list has
                    // arrived, not after each stored batch.
                    foreach (var sub in FriendsSubscribers) sub.Tell(FriendsUpdated.Instance);

                    #region for temporary

                    // This repeats the pending-device and default-group step using the
                    // account-scoped lookup, after the last batch has been written.
                    if (message.FriendCount > 0)
                    {
                        var pendingDevices = RealmDatabase.GetPendingDeviceIds(message.UserGoogleId, _accountId);
                        if (pendingDevices != null && pendingDevices.Any())
                        {
                            self.Tell(new FetchDeviceInfo(pendingDevices.ToList()));
                        }

                        await RealmDatabase.SetDefaultGroupAsync("Family,Co-Workers,Friends", _accountId);
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Applies one add, update or delete, then acknowledges the event and notifies
        /// FriendsSubscribers whatever the outcome of the action.
        /// </summary>
        private void HandleUpdateFriend(UpdateFriend message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            switch (message.ActionType)
            {
                case FriendActionType.Add:
                    try
                    {
                        realm.Write(() =>
                        {
                            #region for Temporary

                            // A missing User row is created inside the same write as the Friend,
                            // so both are added or neither is.
                            if (!RealmDatabase.UserExists(message.Friend.UserId, _accountId))
                            {
                                RealmDatabase.AddUser(message.Friend.UserId, message.Friend.Name);
                            }

                            #endregion

                            // Add is called without the update flag, so a friend that already
                            // exists can fail here; only that failure is reported back, and a
                            // successful add sends no reply.
                            realm.Add(new Friend(message.Friend));
                        });
                    }
                    catch
                    {
                        Sender.Tell(new FriendActionResult(FriendActionResultType.AddFriendFailedError,
                            message.Friend.UserId));
                    }

                    break;

                case FriendActionType.Update:
                    try
                    {
                        realm.Write(() =>
                        {
                            // Upsert: an update for a friend not yet stored inserts it.
                            realm.Add(new Friend(message.Friend), true);
                        });
                        Sender.Tell(new FriendActionResult(FriendActionResultType.UpdateFriendSuccess,
                            message.Friend.UserId));
                    }
                    catch
                    {
                        Sender.Tell(new FriendActionResult(FriendActionResultType.UpdateFriendFailedWithException,
                            message.Friend.UserId));
                    }

                    break;

                case FriendActionType.Delete:
                    try
                    {
                        // SingleOrDefault throws if two friends share the id; that case is
                        // reported as DeleteFriendFailedWithException.
                        var existedFreind = realm.All<Friend>().Where(x => x.UserId == message.Friend.UserId)
                            .SingleOrDefault();


                        // The matching recent entries are removed through a DeleteRecents message to
                        // this actor. That message is handled after this handler, so the friend
                        // removal commits first.
                        var rctItems = realm.All<RecentActivity>()
                            .Where(x => x.UserName == message.Friend.UserId)
                            .ToList();
                        if (rctItems.Count > 0)
                        {
                            // Copies are sent instead of the stored objects.
                            Self.Tell(new DeleteRecents(new List<RecentActivity>(rctItems.Select(x => x.Clone()))));
                        }

                        // A friend that is not found is still reported as DeleteFriendSuccess, so
                        // repeating a delete succeeds.
                        if (existedFreind != null)
                            realm.Write(() =>
                            {
                                realm.Remove(existedFreind);
                            });

                        Sender.Tell(new FriendActionResult(FriendActionResultType.DeleteFriendSuccess,
                            message.Friend.UserId));
                    }
                    catch (Exception e)
                    {
                        Log.Error("Exception at Update Friend in Local Storage:{0}", e.Message);
                        Sender.Tell(new FriendActionResult(FriendActionResultType.DeleteFriendFailedWithException,
                            message.Friend.UserId));
                    }

                    break;
            }

            // Any AckType other than Self is acknowledged as an admin event, and the
            // acknowledgement is sent even when the action above failed.
            if (message.AckType == FetchAckType.Self)
                Context.ActorSelection("../connection").Tell(new SendFriendsReceivedPageAck(new List<string>
                {
                    message.EventId
                }));
            else
                Context.ActorSelection("../connection").Tell(new SendAdminEventAck(new List<string> { message.EventId }));

            foreach (var sub in FriendsSubscribers) sub.Tell(FriendsUpdated.Instance);
        }

        /// <summary>
        /// Replies with a plain List&lt;string&gt; of device ids for the requested user.
        /// </summary>
        private void HandleFetchDevices(FetchDevices message)
        {
            var list = new List<string>();
            var data = RealmDatabase.FetchDevices(message.UserId, _accountId);
            foreach (var device in data) list.Add(device.DeviceId);

            Sender.Tell(list);
        }

        private void HandleFetchMyDevicesInfo(FetchMyDevicesInfo message)
        {
            // ToList makes the reply a concrete list instead of a query still bound to the
            // database.
            Sender.Tell(RealmDatabase.GetDevicesInfoList(_accountId).ToList());
        }


        private void HandleRemoveDirtyRecents(RemoveDirtyRecents message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            // Opening a chat clears its unread state; the entry itself stays.
            var recentItem = realm.All<RecentActivity>()
                .Where(x => x.UserName == message.UserID)
                .FirstOrDefault();

            // If no entry exists nothing is written, but subscribers are still notified below.
            if (recentItem != null)
                realm.Write(() =>
                {
                    recentItem.IsDirty = false;
                    recentItem.Count = 0;
                });

            #region Notify EOSList

            // Each recents subscriber gets the user id and the action taken.
            foreach (var sub in RecentsSubscribers)
                sub.Tell(new RecentsUpdated(message.UserID, message.RecentAction));

            #endregion
        }

        private void HandleSaveRecents(SaveRecents message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);

            // Recents are kept only for known friends. An unknown user returns here without
            // writing or notifying, and SingleOrDefault throws if the id is duplicated.
            var friend = realm.All<Friend>().Where(x => x.UserId == message.UserName).SingleOrDefault();

            if (friend == null)
                return;

            realm.Write(() =>
            {
                // One entry per conversation, holding its last message; an incoming message raises
                // the unread count and an outgoing one clears it.
                var recent = realm.All<RecentActivity>().FirstOrDefault(x => x.UserName == friend.UserId) ?? realm.Add(new RecentActivity { UserName = friend.UserId });
                recent.RecentItemType = message.RecentItemType;
                // The display name is copied from the friend at save time and is not refreshed
                // later.
                recent.DisplayName = friend.DisplayName;
                recent.Message = message.Message;
                recent.MessageType = message.MessageType;
                recent.ItemLastmodifiedTime = message.ItemLastmodifiedTime;
                recent.IsDirty = message.IsIncomingMessage;
                // For example, a stored count of 2 becomes 3 on an incoming message and 0 on an
                // outgoing one.
                recent.Count = message.IsIncomingMessage ? recent.Count + 1 : 0;
                recent.UpdatedAt = DateTimeOffset.UtcNow;
            });

            #region Notify EOSList

            foreach (var sub in RecentsSubscribers)
                sub.Tell(new RecentsUpdated(message.UserName, message.RecentItemType));

            #endregion
        }

        private void HandleSaveMessage(SaveMessage message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);

            // Messages are de-duplicated by MessageToken. A token already stored ends the handler
            // with no write, acknowledgement or notification.
            var exist = RealmDatabase.GetMessage(_accountId, message.MessageItem.MessageToken);

            if (exist == null)
            {
                realm.Write(() =>
                {
                    var msg = new Message();
                    // Group messages are stored with the group id as recipient, so later lookups
                    // by Recipient find them under the group.
                    if (!string.IsNullOrEmpty(message.MessageItem.GroupId))
                    {
                        msg.Recipient = message.MessageItem.GroupId;
                    }
                    else
                    {
                        msg.Recipient = message.MessageItem.ReceiverId;
                    }

                    msg.Sender = message.MessageItem.SenderId;
                    // SenderName is null when the sender is not a stored friend, for example the
                    // own account.
                    msg.SenderName = RealmDatabase.GetFriend(message.MessageItem.SenderId, _accountId)?.DisplayName;
                    msg.Text = message.MessageItem.Text;
                    msg.MessageToken = message.MessageItem.MessageToken;
                    msg.CreatedAt = message.MessageItem.CreatedAt;
                    msg.Type = message.MessageItem.Type;
                    msg.EvaporateTime = message.MessageItem.EvaporateTime;
                    msg.Status = message.MessageItem.MessageStatus;
                    msg.GroupId = message.MessageItem.GroupId;
                    msg.TrackId = message.MessageItem.TrackId;
                    msg.IsReplyMsg = message.MessageItem.IsReplyMsg;
                    msg.ReplyMessageToken = message.MessageItem.ReplyMessageToken;

                    realm.Add(msg, true);
                });

                // For own messages, the conversation is keyed by the group id or else the
                // receiver, and only that conversation's subscribers are told.
                if (message.MessageItem.SenderId == _accountId)
                {
                    var theid = string.Empty;
                    if (!string.IsNullOrEmpty(message.MessageItem.GroupId))
                    {
                        theid = message.MessageItem.GroupId;
                    }
                    else
                    {
                        theid = message.MessageItem.ReceiverId;
                    }

                    if (FriendSubscribers.ContainsKey(theid))
                        foreach (var sub in FriendSubscribers[theid])
                            sub.Tell(new MessageSaved(_accountId, message.MessageItem.MessageToken));
                }
                else
                {
                    // The status change is queued to Self, so it runs after this handler and finds
                    // the newly committed message.
                    Self.Tell(new UpdateMessageStatus(message.MessageItem.MessageToken, MessageStatus.Received,
                        DateTimeOffset.UtcNow));

                    #region For Acknowledgment

                    // The Received acknowledgement is sent here because HandleUpdateMessageStatus
                    // acknowledges only Delivered and Seen.
                    var device = new AccountSettings(_accountId).DeviceId;

                    Context.ActorSelection("../connection").Tell(new SendMessageAcknowledgement(device, new List<string>
                        {
                            message.MessageItem.MessageToken
                        },
                        MessageStatus.Received,
                        DateTimeOffset.UtcNow));

                    #endregion

                    // For incoming messages, the conversation key is the group id or else the
                    // sender.
                    var theid = string.Empty;
                    if (!string.IsNullOrEmpty(message.MessageItem.GroupId))
                    {
                        theid = message.MessageItem.GroupId;
                    }
                    else
                    {
                        theid = message.MessageItem.SenderId;
                    }

                    // Subscribers of an open conversation get every message, typing included.
                    // Otherwise the general MessagesSubscribers are told, but only for messages
                    // without the Typing flag.
                    if (FriendSubscribers.ContainsKey(theid))
                        foreach (var sub in FriendSubscribers[theid])
                            sub.Tell(new MessageSaved(_accountId, message.MessageItem.MessageToken));
                    else
                        foreach (var sub in MessagesSubscribers)
                            if (!message.MessageItem.Type.HasFlag(MessageType.Typing))
                                sub.Tell(new MessageSaved(_accountId, message.MessageItem.MessageToken));
                }
            }
        }

        private void HandleUpdateMessageStatus(UpdateMessageStatus message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            // SingleOrDefault throws if two stored messages share a token.
            var msg = realm.All<Message>().Where(x => x.MessageToken == message.MessageToken)
                .SingleOrDefault();
            // The status only moves forward in enum order. For example, a Delivered update for a
            // message already marked Seen changes nothing and notifies no one.
            if (msg != null && message.Status > msg.Status)
            {
                realm.Write(() => { msg.Status = message.Status; });

                // A vapor message's countdown starts when it is sent (own) or seen (received):
                // EvaporateTime becomes the second it is due, and the evaporate actor is told.
                if (msg.Type.HasFlag(MessageType.Vaporize) && message.Status == (msg.Sender == _accountId ? MessageStatus.Sent : MessageStatus.Seen))
                {
                    // Before this write EvaporateTime holds a duration in seconds; afterwards it
                    // holds an absolute second counted from DateTimeOffset's tick origin. For
                    // example, a duration of 30 with now at S seconds becomes S + 30.
                    realm.Write(() => { msg.EvaporateTime = DateTimeOffset.UtcNow.Ticks / TimeSpan.TicksPerSecond + msg.EvaporateTime; });
                    foreach (var sub in EvaporateSubscribers)
                        sub.Tell(new NewVaporMessageAdded(msg.EvaporateTime));
                }

                // Conversation subscribers are looked up by the stored Recipient, which is the
                // group id for group messages, and receive the original UpdateMessageStatus.
                if (FriendSubscribers.ContainsKey(msg.Recipient))
                    foreach (var sub in FriendSubscribers[msg.Recipient])
                        sub.Tell(message);
            }

            // Delivered and Seen acknowledgements are sent even when the message was not found or
            // its status did not change.
            if (message.Status == MessageStatus.Delivered)
            {
                var device = new AccountSettings(_accountId).DeviceId;
                Context.ActorSelection("../connection").Tell(new SendMessageAcknowledgement(device,
                    new List<string>
                    {
                        message.MessageToken
                    }, MessageStatus.Delivered,
                    DateTimeOffset.UtcNow));
            }

            if (message.Status == MessageStatus.Seen)
            {
                var device = new AccountSettings(_accountId).DeviceId;
                Context.ActorSelection("../connection").Tell(new SendMessageAcknowledgement(device,
                    new List<string>
                    {
                        message.MessageToken
                    }, MessageStatus.Seen,
                    DateTimeOffset.UtcNow));
            }
        }
    }
}
