/*
 * Applies device, file, transfer, user-status, voice-call-log, call-recipient and group-creation
 * messages to the account's Realm database inside the LocalStorageActor, then tells the matching
 * subscriber lists. Most handlers open the database through the _accountId field, while the file
 * and transfer handlers use the account carried on the message. Device deletion also sends a
 * server event acknowledgement through the sibling connection actor. Group creation reads and then
 * clears the shared SharedUtils.SelectedFriendItems list, so that list has to be filled before the
 * creation response arrives.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Akka;
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Realms;
using UserStatus = Landatro.CSuite.SharedClient.Models.UserStatus;

#endregion Using Directives

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Records are removed only when the response is Ok or DeviceDeleted, but subscribers are
        /// told in either case, so a refused delete still reaches them with its error code; an
        /// exception skips the notification because the catch only logs the message.
        /// </summary>
        private void HandleDeleteUserDevice(DeleteUserDevice deleteUserDevice)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            try
            {
                if (deleteUserDevice.Response == Errors.Ok || deleteUserDevice.Response == Errors.DeviceDeleted)
                {
                    // SingleOrDefault throws if two Device records share this id, which sends
                    // control to the catch below before any subscriber is told.
                    var existedRecord = realm.All<Device>().Where(x => x.DeviceId == deleteUserDevice.DeviceId)?.SingleOrDefault();
                    if (existedRecord != null)
                    {
                        // The Device and DeviceInfo removals run in separate transactions, so if
                        // the second lookup throws, the first removal stays committed.
                        realm.Write(() => { realm.Remove(existedRecord); });
                    }
                    var deviceInfoData = realm.All<DeviceInfo>().Where(x => x.DeviceId == deleteUserDevice.DeviceId)?.SingleOrDefault();
                    if (deviceInfoData != null)
                    {
                        realm.Write(() => { realm.Remove(deviceInfoData); });
                    }
                    // An acknowledgement is sent only when the message carries an event id;
                    // "../connection" resolves a sibling actor named connection under this actor's
                    // parent.
                    if (deleteUserDevice.EventId != null)
                    {
                        var remote = Context.ActorSelection("../connection");
                        List<string> eventAckIds = new List<string>();
                        eventAckIds.Add(deleteUserDevice.EventId);
                        remote.Tell(new SendServerEventAck(eventAckIds));
                    }
                }
                foreach (var subscriber in DeviceSubscribers)
                {
                    subscriber.Tell(new DevicesUpdated(deleteUserDevice.DeviceId, DeviceActionType.Remove, deleteUserDevice.Response));
                }
            }
            catch (Exception ex)
            {
                _log.Error("Exception at Deleting User Device:{0}", ex.Message);

            }
        }

        /// <summary>
        /// Adding with update false makes Realm throw when the model has a primary key and a record
        /// with that key already exists; nothing catches it here, so no subscriber is told in that
        /// case.
        /// </summary>
        private void HandleAddFileItem(AddFileItem message)
        {
            FileItem fileItem = null;
            var realm = RealmDatabase.GetInstance(message.Account);
            realm.Write(() => { fileItem = realm.Add(message.FileItem, update: false); });

            foreach (var subscriber in FilesSubscribers)
            {
                // Subscribers receive only the new item's Parent value, not the item itself.
                subscriber.Tell(new FileItemUpdated(message.FileItem.Parent));
            }
        }

        /// <summary>
        /// No subscriber is told here; later progress for this record is matched by FileId in
        /// HandleTransferProgress.
        /// </summary>
        private void HandleAddTransferItem(AddTransferItem message)
        {
            TransferHistory fileItem = null;
            var realm = RealmDatabase.GetInstance(message.Account);
            realm.Write(() => { fileItem = realm.Add(message.TransferHistory, update: false); });
        }

        /// <summary>
        /// Subscribers get a new TransferProgress even when no stored record matches the FileId,
        /// but any exception, such as two records with the same FileId, is swallowed before the
        /// notification loop.
        /// </summary>
        private void HandleTransferProgress(TransferProgress message)
        {
            try
            {
                TransferHistory fileItem = null;
                var realm = RealmDatabase.GetInstance(message.Account);
                var item = realm.All<TransferHistory>().Where(x => x.FileId == message.FileId)?.SingleOrDefault();
                if (item != null)
                {
                    realm.Write(() => { item.Progress = message.Progress; });
                }
                foreach (var subscriber in FilesSubscribers)
                {
                    subscriber.Tell(new TransferProgress(message.Account, message.FileId, message.Progress));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The message content is not read; five default status names are seeded only when the
        /// UserStatus table is empty, so repeated messages after the first add nothing.
        /// </summary>
        private async Task HandleSaveUserStatus(UserStatus message)
        {
           
            var realm = RealmDatabase.GetInstance(_accountId);
            var items = realm.All<UserStatus>().ToList();

            if (items != null && items.Count() == 0)
            {
                var userStates = new List<string>
                {
                    "At Work",
                    "Available",
                    "Sleeping",
                    "Busy",
                    "Travelling"
                };

                // All five statuses are added in one asynchronous write transaction.
                await realm.WriteAsync(delegate
                {
                    foreach (var state in userStates)
                    {
                        realm.Add(new UserStatus
                        {
                            Type = state
                        }, update: false);
                    }
                });
            }
        }

        private async Task HandleSaveVoiceCallLog(SaveVoiceCallLog message)
        {
            // Subscribers are told only after the awaited save finishes, so they read the stored
            // log.
            await SaveCallLogsInLocalDB(message);
            foreach (var subscriber in VoiceCallLogSubscribers)
            {
                subscriber.Tell(new VoiceCallLogUpdated(message.SenderId, message.Sid, message.VoiceCallType));
            }
        }

        /// <summary>
        /// Nothing is written or sent when no log has this sid; the notification takes sender, sid
        /// and call type from the stored record rather than from the message.
        /// </summary>
        private void HandleUpdateVoiceCallRating(UpdateVoiceCallRating message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            var item = realm.All<VoiceCallLog>().Where(x => x.VoiceCallSid == message.Sid)?.SingleOrDefault();
            if (item != null)
            {
                realm.Write(delegate
                {
                    item.VoiceCallRating = message.Rating;
                });
                foreach (var subscriber in VoiceCallLogSubscribers)
                {
                    subscriber.Tell(new VoiceCallLogUpdated(item.SenderId, item.VoiceCallSid, item.VoiceCallType));
                }
            }
        }

        private void HandleDeleteCallLogs(DeleteCallLogs message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            // Every listed sid is deleted inside one transaction; sids with no stored log are
            // skipped, and an exception, such as from a duplicate sid, leaves the transaction
            // uncommitted, so no log is removed.
            realm.Write(delegate
            {
                foreach(var callLog in message.CallLogs)
                {
                    var item = realm.All<VoiceCallLog>().Where(x => x.VoiceCallSid == callLog)?.SingleOrDefault();
                    if (item != null)
                    {
                        realm.Remove(item);
                    }
                }
            });
         }

        /// <summary>
        /// Each message adds a new Recipent row without looking for an existing one with the same
        /// sid and recipient.
        /// </summary>
        private void HandleAddRecipents(AddRecipents message)
        {
            
            var realm = RealmDatabase.GetInstance(_accountId);
           
                Recipent recipentItem = new Recipent
                {
                    VoiceCallSid = message.VoiceCallSid,
                    RecipentId = message.Receipent
                };
                realm.Write(() => { realm.Add(recipentItem, update: false); });
           
        }

        private void HandleUpdateFileStatus(UpdateFileStatus message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            // The stored FileId is matched against the message's CallBackID; subscribers are told
            // below even when no item matched.
            var item = realm.All<FileItem>().Where(x => x.FileId == message.CallBackID)?.SingleOrDefault();
            if (item != null)
            {
                realm.Write(delegate
                {
                    item.FileStatus = message.FileStatus;
                });
            }
            foreach (var subscriber in FilesSubscribers)
            {
                subscriber.Tell(new UpdateFileStatus(message.CallBackID, message.FileStatus));
            }
        }

        /// <summary>
        /// A null response still notifies subscribers, with an empty group id and ServerError;
        /// otherwise they are told before anything is stored.
        /// </summary>
        private void HandleCreateGroupResponse(CreateGroupResponse response)
        {
            if (response != null)
            {
                foreach (var subscriber in FriendsSubscribers)
                {
                    subscriber.Tell(new GroupCreationResponse(response.CreateResponse.GroupId, response.CreateResponse.Error));
                }
                if (response.CreateResponse.Error == Errors.Ok)
                {
                    // The new group is stored as a Friend of type Group, with its creation time
                    // converted to UTC, and update true overwrites an existing record with the
                    // same key.
                    var AddGroup = new Friend
                    {
                        DisplayName = response.CreateResponse.GroupName,
                        UserId = response.CreateResponse.GroupId,
                        FriendType = FriendType.Group,
                        IsFavourite = false,
                        LastModifiedTime = new DateTimeOffset(response.CreateResponse.CreatedAt.GetDateTimeOffset().UtcDateTime)
                    };

                    var realm = RealmDatabase.GetInstance(_accountId);
                    realm.Write(delegate
                    {
                        realm.Add(AddGroup, update: true);
                    });
                    // Participants are added only when friends were selected; the owner row is
                    // also added only inside this branch.
                    if (SharedUtils.SelectedFriendItems.Count > 0)
                    {
                        foreach (var item in SharedUtils.SelectedFriendItems)
                        {
                            // The count query prevents duplicate participant rows; each new
                            // participant is written in its own transaction.
                            var icheck = realm.All<GroupParticipants>().Where(x => x.GroupId == response.CreateResponse.GroupId && x.FriendId == item.FriendId).Count();
                            if (icheck == 0)
                            {
                                var member = new GroupParticipants();
                                member.GroupId = response.CreateResponse.GroupId;
                                member.FriendId = item.FriendId;
                                realm.Write(delegate
                                {
                                    realm.Add(member, update: true);
                                });
                            }
                        }
                        // The current account is added once as admin, after the selected friends.
                        var iadmincheck = realm.All<GroupParticipants>().Where(x => x.GroupId == response.CreateResponse.GroupId && x.FriendId == _accountId).Count();
                        if (iadmincheck == 0)
                        {
                            var owner = new GroupParticipants();
                            owner.GroupId = response.CreateResponse.GroupId;
                            owner.FriendId = _accountId;
                            owner.IsAdmin = true;
                            realm.Write(delegate
                            {
                                realm.Add(owner, update: true);
                            });
                        }
                        // Clearing here means the next group creation starts with an empty
                        // selection; an error or null response leaves the list as it was.
                        SharedUtils.SelectedFriendItems.Clear();
                    }
                }
            }
            else
            {
                foreach (var subscriber in FriendsSubscribers)
                {
                    subscriber.Tell(new GroupCreationResponse("", Errors.ServerError));
                }
            }
        }
    }
}
