/*
 * Keeps one account's contacts, recent-conversation entries and chat messages in the Realm
 * database returned by RealmDatabase.GetInstance(_accountId), inside an Akka actor. The
 * constructor registers one handler per message type. Each handler opens the account's Realm and
 * reads or changes rows inside Write or WriteAsync transactions. Some handlers also tell sibling
 * actors reached by relative path ("../cloudStorage", "../connection") or the actors in
 * FriendsSubscribers and EvaporateSubscribers. Friend sync batches upsert contacts, replace device
 * lists, record group members and queue avatar downloads before acknowledging the event. Message
 * handlers keep RecentActivity unread counts in step with saves and deletes, and MarkDeletedForAll
 * turns tracked messages into a deleted placeholder.
 */
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Serilog;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.IO;
using Message = Landatro.CSuite.SharedClient.Models.Message;
using MessageType = Landatro.CSuite.Core.Requests.MessageType;
using Akka.Event;
#pragma warning disable RECS0165
#pragma warning disable RECS0165

namespace Landatro.CSuite.SharedClient.Actors
{
    #region LocalStorageActor

    /// <summary>
    /// This Actor is per Device and User.
    /// </summary>
    public partial class LocalStorageActor : ReceiveActor
    {
        #region Constructors

        /// <summary>
        /// All handlers are registered here, and Akka routes each incoming message to the handler
        /// whose type matches it. A new message kind therefore needs its own Receive call in this
        /// constructor.
        /// </summary>
        public LocalStorageActor()
        {
            // Because this handler is registered with ReceiveAsync, Akka holds back the next
            // mailbox message until the whole async body finishes. The awaited Realm writes of one
            // friends batch therefore never interleave with another handler of this actor.
            ReceiveAsync<ReceivedFriends>(async message =>
            {
                try
                {
                    // The Realm instance is chosen by _accountId, so every read and write in this
                    // handler stays inside the active account's database.
                    var realm = RealmDatabase.GetInstance(_accountId);

                    

                    #region New Friends
                    // When Items is null nothing is stored, but the acknowledgement below is still
                    // sent and subscribers are still notified.
                    if (message.Items != null)
                    {
                        foreach (var item in message.Items)
                        {
                            string userId = item.UserId;
                            // Each friend is committed in its own transaction. If a later write
                            // throws, the rows already written stay. Control then jumps to the
                            // catch, which skips the rest of the batch and the acknowledgement.
                            await realm.WriteAsync((temprealm) =>
                            {
                                var friend = new Friend
                                {
                                    UserId = item.UserId,
                                    Email = item.Email,
                                    DialingNumber = item.DialingNumber,
                                    FriendType = item.Type,
                                    DisplayName = item.DisplayName,
                                    IsAvatar = item.iSAvatar
                                };

                                // Passing true makes Add an upsert on the primary key, so a friend
                                // already stored with this UserId is overwritten rather than
                                // duplicated. DeleteFriends finds friends by UserId, which shows
                                // it is the key.
                                temprealm.Add(friend, true);
                            });

                            #region Friend User Related Devices

                            // A null Devices list leaves the stored devices untouched. An empty
                            // list deletes every stored device for this user and adds none.
                            if (item.Devices != null)
                            {
                                // Now Delete any device that this user is reporter has stored.
                                var oldDevices = realm.All<Device>().Where(v => v.UserId == item.UserId).ToList();
                                if (oldDevices != null)
                                {
                                    foreach (var existedDevice in oldDevices)
                                    {
                                        // The old devices were copied into a list with ToList, so
                                        // removing them one transaction at a time does not change
                                        // the collection being iterated.
                                        await realm.WriteAsync((temprealm) =>
                                        {
                                            temprealm.Remove(existedDevice);
                                        });
                                    }
                                }

                                // Now store all the new devices.
                                foreach (var deviceId in item.Devices)
                                {
                                    await realm.WriteAsync((temprealm) =>
                                    {
                                        // Each new Device row carries the friend's UserId. The
                                        // delete query above uses that value to find and replace
                                        // these rows on the next sync.
                                        var dev = new Device();
                                        dev.DeviceId = deviceId;
                                        dev.UserId = item.UserId;
                                        temprealm.Add(dev, true);
                                    });
                                }
                            }

                            #endregion

                            #region Account

                            // An entry of type Default whose UserId equals _accountId is the
                            // logged-in account's own record.
                            if (item.UserId == _accountId && item.Type == FriendType.Default)
                            {
                                // Update AccountSettings, using the details specified to the account
                                // which was used to log into the Active Account.
                                var account = new AccountSettings(_accountId);
                                // The display name reported for the own entry is copied onto an
                                // AccountSettings object created for this account.
                                account.DisplayName = item.DisplayName;
                            }

                            #endregion

                            #region Group Members
                            // For a group entry, UserId is the group's id, and each participant is
                            // stored as a GroupParticipants row linked by GroupId.
                            if (item.Type == FriendType.Group)
                            {
                                if (item.Participants != null)
                                {
                                    foreach (var me in item.Participants)
                                    {
                                        await realm.WriteAsync((temprealm) =>
                                        {
                                            var member = new GroupParticipants();
                                            member.GroupId = item.UserId;
                                            member.FriendId = me.PariticipantId;
                                            member.IsAdmin = me.IsAdmin;
                                            // Each member row is upserted in its own transaction,
                                            // and its IsAdmin value is taken from the participant
                                            // entry.
                                            temprealm.Add(member, true);
                                        });
                                    }
                                }
                            }
                            #endregion

                            #region Profile Download

                            // A friend flagged as having an avatar gets a profile FileItem
                            // registered and a download request sent to cloud storage.
                            if (item.iSAvatar)
                            {                               
                                var accountSettings = new AccountSettings(_accountId);
                                
                                // Example: with UserId "u1" and account "a1", the local path ends
                                // in "u1.jpg". The FileItem below then gets Name "u1.jpg",
                                // Extension ".jpg", RelativePath "profiles/u1.jpg", Parent
                                // "/a1/profiles/u1.jpg" and FilePath "u1.jpg".
                                var localFilePath = System.IO.Path.Combine(accountSettings.ProfileBasePath, item.UserId + ".jpg");
                                // Each run creates a fresh Guid FileId and starts with Status
                                // OnCloud, because at this point the image exists only remotely.
                                var fileItem = new FileItem()
                                {
                                    FileId = Guid.NewGuid().ToString(),
                                    CreatedTime = DateTime.Now,
                                    Name = Path.GetFileName(localFilePath),
                                    Extension = Path.GetExtension(localFilePath),
                                    RelativePath = "profiles/" + Path.GetFileName(localFilePath),
                                    Parent = "/" + _accountId + "/profiles/" + Path.GetFileName(localFilePath),
                                    FilePath = Path.GetFileName(localFilePath),
                                    MessageToken = null,
                                    Type = FileItemType.Profile,
                                    MessageType = MessageType.Profile,
                                    Thumbnail = null,
                                    FileTrackId = null,
                                    Status = FileStatus.OnCloud
                                };

                                // The FileItem row is added only when no entry exists for this
                                // Parent and FilePath pair. The new FileId is used in the download
                                // request in either case.
                                var isDirectoryExist = RealmDatabase.CheckIfDirectoryExist(_accountId, fileItem.Parent, fileItem.FilePath);
                                if (isDirectoryExist == false)
                                {
                                    RealmDatabase.AddFileItem(_accountId, fileItem);
                                }
                                // The request carries the FileItem's id and relative path and
                                // targets localFilePath, so the downloaded image lands at the path
                                // computed above.
                                var fileRequest = new DownloadFile(fileItem.FileId, fileItem.RelativePath, localFilePath, 0, FileItemType.Profile, true);
                                // The request is sent to the sibling actor at "../cloudStorage"
                                // with Tell, and no reply is awaited here.
                                Context.ActorSelection("../cloudStorage").Tell(fileRequest);
                            }

                            #endregion
                            
                        }
                    }
                   #endregion 
                    
                    #region Sending Acknolegment
                    // The acknowledgement type depends on AckType: a BroadCast event is answered
                    // with SendFriendsReceivedPageAck, and any other event with SendAdminEventAck.
                    // Both carry a single-item list holding the EventId. The acknowledgement is
                    // sent only when no exception occurred above.
                    if (message.AckType == AckType.BroadCast)
                    {
                        Context.ActorSelection("../connection")
                            .Tell(new SendFriendsReceivedPageAck(new List<string>() { message.EventId }));
                    }
                    else
                    {
                        Context.ActorSelection("../connection")
                            .Tell(new SendAdminEventAck(new List<string>() { message.EventId }));
                    }
                    #endregion
                }
                catch (Exception excep)
                {
                    // Only the exception's message is logged, at Info level, and nothing is
                    // rethrown. The actor keeps running and the notification loop below still
                    // runs.
                    _log.Info("Exception at Saving Friends:{0}", excep.Message);
                }

                #region Notifying the Friends List Page to Auto Refresh

                // This loop sits after the try/catch, so every subscriber is told FriendsUpdated
                // whether the batch was saved fully, partly or not at all.
                foreach (var sub in FriendsSubscribers)
                {
                    sub.Tell(Landatro.CSuite.Core.Messages.FriendsUpdated.Instance);
                }

                #endregion
            });

            

            #region UpdateFriends

            // Activity Messages.

            Receive<UpdateFriend>(message =>
            {
                // The add and edit paths differ only in the update flag passed to Add, and only
                // the add path replies to Sender.
                var realm = RealmDatabase.GetInstance(_accountId);

                // On create, the contact is inserted without updating, so an existing contact with
                // the same UserId makes Realm throw instead of overwriting it, and the sender is
                // told the add failed.
                if (message.IsCreate)
                {
                    // The try wraps the whole Write. If Add throws, the transaction is abandoned
                    // and the catch sends the failure reply.
                    try
                    {
                        realm.Write(() =>
                        {
                            // Insert only if this is not existing.
                            var friend = new Friend
                            {
                                UserId = message.Friend.UserId,
                                Email = message.Friend.Email,
                                DialingNumber = message.Friend.DialingNumber,
                                FriendType = message.Friend.Type,
                                DisplayName = message.Friend.DisplayName,
                                IsAvatar = message.Friend.iSAvatar
                            };

                            realm.Add(friend, false);

                            // Success is told from inside the transaction lambda, after Add
                            // returned without throwing.
                            Sender.Tell(new Landatro.CSuite.Core.Messages.FriendActionResult(
                                Landatro.CSuite.Core.Messages.FriendActionResultType.Success, message.Friend.UserId));
                        });
                    }
                    catch
                    {
                        // Any exception in the add path produces AddFriendFailedError, not only a
                        // duplicate UserId.
                        Sender.Tell(new Landatro.CSuite.Core.Messages.FriendActionResult(
                            Landatro.CSuite.Core.Messages.FriendActionResultType.AddFriendFailedError, message.Friend.UserId));
                    }
                    return;
                }

                // update or insert only if this is not existing.
                else
                {
                    // The edit path upserts on UserId and sends nothing back to Sender.
                    realm.Write(() =>
                    {
                        var friend = new Friend
                        {
                            UserId = message.Friend.UserId,
                            Email = message.Friend.Email,
                            DialingNumber = message.Friend.DialingNumber,
                            FriendType = message.Friend.Type,
                            DisplayName = message.Friend.DisplayName,
                            IsAvatar = message.Friend.iSAvatar
                        };
                    
                        // With update set to true, an existing row with this UserId gets its
                        // properties overwritten with the values built above, and a missing row is
                        // inserted.
                        realm.Add(friend, true);
                    });
                        return;
                   
                }

                // For the below reason if IsCreate is false update we specifically wrote
                // this handler-statement insteasd.
                // Realm Edit is possible only with
                // 1. Primary key in the Update-object.
                // 2. Update-property set to true;
                // If any one of the above fails it will create a new object,
                // Overshadowing the original.
            });

            // Deletion looks the friend up by primary key. Nothing happens, and no subscriber is
            // told, when no row exists for the UserId.
            Receive<Landatro.CSuite.SharedClient.Messages.DeleteFriends>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                var existedFreind = realm.Find<Friend>(message.UserId); 
                if(existedFreind != null)
                {
                   
                    realm.Write(() =>
                    {
                        realm.Remove(existedFreind);
                    });
                    // The subscriber collection is copied with ToList before each subscriber is
                    // told FriendsUpdated.
                    FriendsSubscribers.ToList().ForEach(subscriber => subscriber.Tell(Landatro.CSuite.Core.Messages.FriendsUpdated.Instance));
                }

                
            });

            #endregion

            #region Recent Activity

            // Clears the unread marker for one conversation: its row stops being dirty and its
            // count goes back to zero.
            Receive<RemoveDirtyRecents>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                // A null or empty UserName is ignored.
                if (!string.IsNullOrEmpty(message.UserName))
                {
                    // SingleOrDefault throws if more than one RecentActivity row has this
                    // UserName, so at most one row per user is expected.
                    var recentItem =
                        realm.All<RecentActivity>()
                        .SingleOrDefault(x => x.UserName == message.UserName);

                    if (recentItem != null)
                    {
                        realm.Write(() =>
                        {
                            recentItem.IsDirty = false;
                            recentItem.Count = 0;
                        });
                       
                    }

                }
            });

            // Creates or refreshes the RecentActivity row for one conversation partner and keeps
            // its unread count.
            Receive<SaveRecents>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);

                RecentActivity recentItem = new RecentActivity();
                // The friend is looked up with UserName as the Friend key, so UserName holds the
                // partner's user id. The friend's display name is copied onto the recent row.
                var friend = realm.Find<Friend>(message.UserName);

                realm.Write(() =>
                {
                    var newRecentItem = new RecentActivity();

                    // The existing row is read inside the write transaction, so the check and the
                    // update below see the same state.
                    recentItem =
                        realm.All<RecentActivity>()
                        .SingleOrDefault(x => x.UserName == message.UserName);
                    // An existing row is changed only when its type is Conversation. Rows of other
                    // types are left as they are, and no new row is created for them.
                    if (recentItem != null)
                    {
                        if (recentItem.RecentItemType == RecentActivityType.Conversation)
                        {

                            recentItem.Message = message.Message;
                            recentItem.ItemLastmodifiedTime = message.ItemLastmodifiedTime;
                            recentItem.MessageType = message.MessageType;
                            // Example: a row with Count 2 that receives an incoming message
                            // becomes dirty with Count 3. A message the user sent sets IsDirty to
                            // false and Count to 0.
                            if (message.IsIncomingMessage) // Sending from other users - User A sends a message to User B'
                            {
                                recentItem.IsDirty = true; // For Notification Count
                                recentItem.Count = recentItem.Count+1; // For tracking Count
                            }
                            else                                               // Self Message
                            {
                                recentItem.IsDirty = false; // For Notificaion Count
                                recentItem.Count = 0;// For tracking Count
                            }
                            // On update the display name is refreshed from the friend, and becomes
                            // an empty string when no friend row exists.
                            if (friend != null)
                            {
                            
                                recentItem.DisplayName = friend.DisplayName;
                            }
                            else
                            {
                            
                                recentItem.DisplayName = string.Empty;

                            }
                            // Returning ends the lambda early, so the new-row branch is skipped
                            // and the transaction commits the changes made above.
                            return;
                        }

                    }
                    else if (message.RecentItemType == RecentActivityType.Conversation)
                    {
                        // A new conversation row starts at Count 1 when the first message is
                        // incoming, and at 0 when the user sent it.
                        if (message.IsIncomingMessage)
                        {
                            newRecentItem.IsDirty = true; // For Notification Count
                            newRecentItem.Count = 1; // For tracking Count
                        }
                        else
                        {
                            newRecentItem.IsDirty = false; // For Notificaion Count
                            newRecentItem.Count = 0;// For tracking Count
                        }

                        newRecentItem.ItemLastmodifiedTime = message.ItemLastmodifiedTime;
                        newRecentItem.Message = message.Message;
                        newRecentItem.RecentItemType = message.RecentItemType;
                        newRecentItem.MessageType = message.MessageType;
                        newRecentItem.UserName = message.UserName;
                        if (friend != null)
                        {
                            newRecentItem.DisplayName = friend.DisplayName;
                        }
                        else
                        {
                            // A new row for someone who is not a stored friend gets the display
                            // name "Unknown". An existing row updated above gets an empty string
                            // instead.
                            newRecentItem.DisplayName = "Unknown";
                        }

                        // Insert only if this is not existing.
                        realm.Add(newRecentItem, false);
                    }
                });

            });

            // The recent row is found by its UniqueId primary key, and nothing happens when it is
            // absent.
            Receive<DeleteRecents>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                var existedmsg = realm.Find<RecentActivity>(message.UniqueId);
                if (existedmsg != null)
                {
                    realm.Write(() =>
                    {
                        realm.Remove(existedmsg);
                    });
                }
            });

            Receive<DeleteMessage>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                // Messages are looked up by their token, which is also the key SaveMessage upserts
                // on.
                var msg = realm.Find<Message>(message.messageToken);
                if (msg != null)
                {
                    // For these attachment types, the message's file items are removed while the
                    // message row can still be read and passed to DeleteFileItems.
                    if (msg.Type == MessageType.Video || msg.Type == MessageType.Image || msg.Type == MessageType.ImageDefault
                        || msg.Type == MessageType.GifImage || msg.Type == MessageType.Voice || msg.Type == MessageType.Document
                        || msg.Type == MessageType.PdfImage || msg.Type == MessageType.Contact
                        || msg.Type == MessageType.VideoMaxSize || msg.Type == MessageType.ImageMaxSize) //Delete File Item
                    {
                        RealmDatabase.DeleteFileItems(msg, _accountId);
                    }
                    // The type is copied before the row is removed, because Realm does not allow
                    // reading an object after it has been removed.
                    MessageType msgType = (MessageType)msg.Type;
                    var recentUsers = new List<string>();
                    // For an incoming one-to-one message, the recent row belongs to the sender.
                    // For the user's own messages and for group messages it belongs to the
                    // recipient, which SaveMessage sets to the GroupId for groups.
                    if (msg.Sender != _accountId && String.IsNullOrEmpty(msg.GroupId))
                    {
                        recentUsers.Add(msg.Sender);
                    }
                    else
                    {
                        recentUsers.Add(msg.Recipient);
                    }
                    realm.Write(() =>
                    {
                        realm.Remove(msg);
                    });
                    // DeviceMessage rows with the same token are removed only when IsModified is
                    // true and the type has no Typing flag.
                    if (message.IsModified == true)
                    {
                        realm.Write(() =>
                        {
                            if (!msgType.HasFlag(MessageType.Typing))
                            {
                                var devicemessagelist = realm.All<DeviceMessage>()
                                    .Where(m => m.MessageToken == message.messageToken).ToList();
                                if (devicemessagelist != null && devicemessagelist.Count > 0)
                                {
                                    foreach (var devicemsg in devicemessagelist)
                                        realm.Remove(devicemsg);
                                }
                            }
                        });
                    }

                    // Example: a dirty recent row with Count 3 for this user drops to 2 for each
                    // deleted message. Rows that are not dirty are left unchanged.
                    foreach (var user in recentUsers)
                    {
                        var recentItem =
                            realm.All<RecentActivity>()
                            .SingleOrDefault(x => x.IsDirty == true && x.UserName == user);

                        if (recentItem != null)
                        {
                            realm.Write(() =>
                            {
                                recentItem.Count = recentItem.Count - 1;
                            });
                        }

                    }
                }
            });

            // Stores one chat message. For a group message the Recipient is the GroupId, and
            // otherwise it is the ReceiverId.
            Receive<SaveMessage>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                realm.Write(() =>
                {
                    var msg = new Message();
                    if (!String.IsNullOrEmpty(message.MessageItem.GroupId)) 
                    {
                        msg.Recipient = message.MessageItem.GroupId;
                    }
                    else
                    {
                        msg.Recipient = message.MessageItem.ReceiverId;
                    }
                    msg.Sender = message.MessageItem.SenderId;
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
                    // The upsert keyed on MessageToken means saving the same message again
                    // overwrites the stored copy instead of adding a second one.
                    realm.Add(msg, true);
                });
            });

            // Removes the stored message and all DeviceMessage rows sharing its token, then lowers
            // the unread count as DeleteMessage does. No file items are removed here, and
            // IsModified is not checked.
            Receive<UpdateMessage>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                var existedmsg = realm.Find<Message>(message.messageToken);
                if (existedmsg != null)
                {
                    var recentUsers = new List<string>();
                    // The recent user is taken from the message before it is removed, because a
                    // removed Realm object can no longer be read.
                    if (existedmsg.Sender != _accountId && String.IsNullOrEmpty(existedmsg.GroupId))
                    {
                        recentUsers.Add(existedmsg.Sender);
                    }
                    else
                    {
                        recentUsers.Add(existedmsg.Recipient);
                    }

                    realm.Write(() =>
                    {
                        realm.Remove(existedmsg);
                    });
                    
                    var devicemessagelist = realm.All<DeviceMessage>()
                        .Where(m => m.MessageToken == message.messageToken).ToList();
                    if (devicemessagelist != null && devicemessagelist.Count>0)
                    {
                        // Each DeviceMessage row is removed in its own transaction. The rows were
                        // copied into a list first, so removing them does not change the
                        // collection being iterated.
                        foreach (var msg in devicemessagelist)
                            realm.Write(() =>
                        {
                            realm.Remove(msg);
                        });
                    }

                    foreach (var user in recentUsers)
                    {
                        var recentItem =
                            realm.All<RecentActivity>()
                            .SingleOrDefault(x => x.IsDirty == true && x.UserName == user);

                        if (recentItem != null)
                        {
                            realm.Write(() =>
                            {
                                recentItem.Count = recentItem.Count - 1;
                            });
                        }

                    }
                }
            });

            Receive<UpdateMessageStatus>(message =>
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                Message msg = new Message();
                realm.Write(() =>
                    {
                        
                      // The status is written as an int straight into the _status field, and the
                      // Status property is then read for the comparison below.
                      msg._status = (int)message.Status;
                        // On the sending side, the vaporize countdown starts when the user's own
                        // message reaches Sent.
                        if (msg.Status == Landatro.CSuite.SharedClient.MessageStatus.Sent &&
                            (msg.Type.HasFlag(MessageType.Vaporize)) && (msg.Sender == ActorSystemRefs.ActiveAccount))
                        {
                            // Ticks divided by 10,000,000 gives whole seconds since year 1,
                            // because one tick is 100 ns, and the stored EvaporateTime is added to
                            // that as a number of seconds. Example: EvaporateTime 30 gives the
                            // current second count plus 30.
                            msg.EvaporateTime = (DateTimeOffset.UtcNow.Ticks / 10000000) + msg.EvaporateTime;
                            foreach (var frndsubs in EvaporateSubscribers)
                            {
                                // Every evaporate subscriber is told the computed expiry value.
                                frndsubs.Tell(new NewVaporMessageAdded(msg.EvaporateTime));
                            }

                        }
                        // DeliveredOrSeenAt is stored as the delivered time or the seen time,
                        // depending on the new status.
                        if (message.Status == Landatro.CSuite.SharedClient.MessageStatus.Delivered)
                        {
                            msg.DeliveredAt = message.DeliveredOrSeenAt;
                        }
                        else if (message.Status == Landatro.CSuite.SharedClient.MessageStatus.Seen)
                        {
                            msg.SeenAt = message.DeliveredOrSeenAt;

                            // On the receiving side, the countdown starts when someone else's
                            // vaporize message is marked Seen.
                            if (msg.Type.HasFlag(MessageType.Vaporize) && (msg.Sender != ActorSystemRefs.ActiveAccount))
                            {
                                msg.EvaporateTime = (DateTimeOffset.UtcNow.Ticks / 10000000) + msg.EvaporateTime;
                                foreach (var frndsubs in EvaporateSubscribers)
                                {
                                    frndsubs.Tell(new NewVaporMessageAdded(msg.EvaporateTime));
                                }
                            }
                        }
                    });

            });

        }

        /// <summary>
        /// Turns every message linked to the given track ids into a "deleted" placeholder inside
        /// one write transaction, so all of them change together or none do.
        /// </summary>
        private void MarkDeletedForAll(DeleteMessageForAll message)
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                var recentUsers = new List<string>();
                string defaultMessage = string.Empty;
                realm.Write(() =>
                {
                    foreach (var trackInfo in message.Messagetarackdata)
                    {
                        // Several messages can share one TrackId, and each of them is converted.
                        var trackedMessages = realm.All<Message>()
                            .Where(m => m.TrackId == trackInfo.TrackId).ToList();
                        if (trackedMessages != null)
                        {
                            foreach (var msg in trackedMessages)
                            {
                                if (msg != null)
                                {
                                    // Non-text messages become Text. Their attachment file items
                                    // are removed first, except for Location and Typing messages.
                                    if (!msg.Type.HasFlag(MessageType.Text))
                                    {
                                        if (!msg.Type.HasFlag(MessageType.Location) && !msg.Type.HasFlag(MessageType.Typing))
                                        {
                                            RealmDatabase.DeleteFileItems(msg, _accountId);
                                        }
                                        // Forcing the Text type makes the placeholder display as a
                                        // plain text message.
                                        msg.Type = MessageType.Text;
                                    }
                                    // The conversation partner is picked the same way as in
                                    // DeleteMessage: the sender for incoming one-to-one messages,
                                    // and the recipient otherwise.
                                    if (msg.Sender != _accountId && String.IsNullOrEmpty(msg.GroupId))
                                    {
                                        recentUsers.Add(msg.Sender);
                                    }
                                    else
                                    {
                                        recentUsers.Add(msg.Recipient);
                                    }
                                    defaultMessage = "🚫This message was deleted";
                                    // The original text is replaced and IsMessageDeleted is set to
                                    // true, so the message row stays in place but its content is
                                    // gone.
                                    msg.Text = defaultMessage;
                                    msg.IsMessageDeleted = true;
                                    realm.Add(msg, true);
                                }
                            }
                        }
                    }
                });
            }

            #endregion

        #endregion
    }

    #endregion
}
