/*
 * Writes call logs, file status, groups, group members, draft removals and message tags into the
 * current account's local Realm store. Each method finds stored rows by a key taken from the
 * incoming message (call Sid, FileId, group id, message token) and changes them inside a write
 * transaction. Some use a synchronous Write on the store's handle and others WriteAsync with a
 * realm scoped to the transaction. The realm property calls RealmDatabase.GetInstance for
 * _accountId on each access, so every query and write here targets that account's store.
 */
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.SharedClient.Extensions;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Message = Landatro.CSuite.SharedClient.Models.Message;
using VoiceCallLog = Landatro.CSuite.SharedClient.Models.VoiceCallLog;
using Akka.Event;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// The account's store, as the other parts open it.
        /// </summary>
        private Realm realm => RealmDatabase.GetInstance(_accountId);

        /// <summary>
        /// Sets the rating on the first call log whose Sid matches; if none matches, nothing is
        /// written. The method awaits nothing, so it completes synchronously.
        /// </summary>
        private async Task UpdateCallLogsInLocalDB(UpdateVoiceCallRating message)
        {
            var item = realm.All<VoiceCallLog>().Where(x => x.VoiceCallSid == message.VoiceCallSid).FirstOrDefault();
            if (item != null)
            {
                // Objects read from a Realm can only be changed inside a write transaction, so the
                // assignment is wrapped in Write.
                realm.Write(() =>
                {
                    item.CallRating = message.CallRating;
                });
            }
        }
        /// <summary>
        /// Upserts a call log keyed by the message's Sid. If a log exists, a replacement keeps the
        /// stored identity fields and takes the call status fields from the message. Otherwise the
        /// receiver is worked out from the call type and a new log is added with its recipients.
        /// </summary>
        private async Task SaveCallLogsInLocalDB(SaveVoiceCallLog message)
        {
            await realm.WriteAsync(temprealm =>
            {
                // SingleOrDefault throws if two logs share the Sid, and the exception ends the
                // write callback.
                var voiceCallLog = temprealm.All<VoiceCallLog>().Where(x => x.VoiceCallSid == message.Sid).SingleOrDefault();
                if (voiceCallLog != null)
                {                   
                    VoiceCallLog newVoiceCallLog = new VoiceCallLog()
                    {
                        SenderId = voiceCallLog.SenderId,
                        ReciverId = voiceCallLog.ReciverId,
                        DisplayName = voiceCallLog.DisplayName,
                        VoiceCallSid = voiceCallLog.VoiceCallSid,
                        ConferenceNumber = voiceCallLog.ConferenceNumber,
                        IsCallActive = message.IsCallActive,
                        IsGroupCall = message.IsGroupCall,
                        CallType = message.CallType,
                        VoiceCallType = voiceCallLog.VoiceCallType,
                        CallRating = message.CallRating,
                        CallStartTime = message.CallStartTime,
                        CallEndTime = message.CallEndTime,
                        CallCreatedTime = voiceCallLog.CallCreatedTime
                    };
                    // The new object starts with an empty recipient list, so the stored recipients
                    // are copied onto it. Without this the replacement would carry no recipients.
                    foreach (var recipent in voiceCallLog.RecipentIds)
                    {
                        newVoiceCallLog.RecipentIds.Add(recipent);
                    }
                    // With update set to true, Add overwrites the stored object with the same
                    // primary key instead of throwing.
                    temprealm.Add(newVoiceCallLog, true);
                }
                else
                {
                    var reciverId = String.Empty;
                    // One-to-one calls this account started store Initiator. Other one-to-one
                    // calls walk RecipientIds, and the last entry decides: with account "A", ["B"]
                    // gives "B" and ["B","A"] gives Initiator. Conference calls store
                    // ConferenceCallId, and any other type leaves the receiver empty.
                    switch (message.VoiceCallType)
                    {
                        case VoiceCallType.OneToOne:
                           if((message.CallType == CallType.INITIATOR || message.CallType == CallType.INITIATOR_WHILE_CALLING))
                            {
                                reciverId = message.Initiator;
                            }
                            else
                            {
                                foreach (var item in message.RecipientIds)
                                {
                                    if (_accountId == item)
                                    {
                                        reciverId = message.Initiator;

                                    }
                                    else
                                    {
                                        reciverId = item;
                                    }
                                }
                            }
                            break;
                        case VoiceCallType.Conference:
                             reciverId = message.ConferenceCallId;
                            break;
                    }

                    VoiceCallLog voiceCallLogTable = new VoiceCallLog()
                    {
                        SenderId = message.SenderId,
                        ReciverId = reciverId,
                        DisplayName = message.DisplayName,
                        VoiceCallSid = message.Sid,
                        ConferenceNumber = message.ConferenceRoomNumber,
                        IsCallActive = message.IsCallActive,
                        IsGroupCall = message.IsGroupCall,
                        CallType = message.CallType,
                        VoiceCallType = message.VoiceCallType,
                        CallRating = message.CallRating,
                        CallStartTime = message.CallStartTime,
                        CallEndTime = message.CallEndTime,
                        CallCreatedTime = message.CallCreatedTime
                    };
                    // Add with update false throws if an object with the same primary key already
                    // exists. The returned managed object is the one whose list is filled below,
                    // so the recipients are stored with it.
                    var voiceCallLogInput = temprealm.Add(voiceCallLogTable, false);
                    var voiceCallLog1 = temprealm.All<VoiceCallLog>();
                    // Each recipient becomes a Recipent row tagged with the call Sid, and this
                    // account's own id is replaced by Initiator. With account "A", Initiator "C"
                    // and recipients ["A","B"], the rows hold "C" and "B".
                    foreach (var item in message.RecipientIds)
                    {
                        if (_accountId == item)
                        {
                            reciverId = message.Initiator;

                        }
                        else
                        {
                            reciverId = item;
                        }
                        var recipent = new Recipent() { 
                            VoiceCallSid = message.Sid,
                            RecipentId = reciverId,
                            
                        };
                        voiceCallLogInput.RecipentIds.Add(recipent);
                    }
                }
                

            });
        }
        /// <summary>
        /// For each requested entry, removes every log matching either its Sid or its receiver, so
        /// one request can clear all logs with that receiver. All entries share one transaction.
        /// </summary>
        private async Task DeleteCallLogsInLocalDB(DeleteCallLogs message)
        {
            await realm.WriteAsync(temprealm =>
            {
                foreach (var recentItem in message.CallLogItems)
                {
                    try
                    {
                        // The match is an OR, so a request with Sid S1 and receiver B removes S1
                        // and every other log whose ReciverId is B.
                        var callLogItems = temprealm.All<VoiceCallLog>().Where(m => m.VoiceCallSid == recentItem.VoiceCallSid ||
                        m.ReciverId == recentItem.ReciverId).
                     OrderByDescending(x => x.CallCreatedTime).ToList();
                        if (callLogItems!=null && callLogItems.Count > 0)
                        {
                            foreach (var item in callLogItems)
                            {
                                temprealm.Remove(item);
                                // Only Recipent rows carrying the requested Sid are removed. The
                                // first pass of the loop deletes them, so later passes find none.
                                var recipentIds = temprealm.All<Recipent>().Where(m => m.VoiceCallSid == recentItem.VoiceCallSid).ToList();
                                if (recipentIds != null && recipentIds.Count > 0)
                                {
                                    foreach (var recipent in recipentIds)
                                    {
                                        temprealm.Remove(recipent);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // The catch sits inside the write callback, so a failing entry is logged
                        // and the loop goes on. Removals already made for earlier entries stay in
                        // the transaction.
                        _log.Error("Exception at Deleting VoiceCallLog Items", ex.Message);
                    }
                    
                }
               


            });
        }
        /// <summary>
        /// Only file rows whose Client is QUIPU are considered, and only the first match gets the
        /// new status.
        /// </summary>
        private async Task UpdateFileStatusInLocalDB(UpdateFileStatus message)
        {
            var item = realm.All<FileItem>().Where(u => u.FileId == message.FileId && u.Client == Client.QUIPU).FirstOrDefault();
            if (item != null)
            {
                realm.Write(() =>
                {
                    item.Status = message.FileStatus;
                });
            }
        }
        /// <summary>
        /// For each created group, upserts a Friend row flagged as a group and adds two participant
        /// rows for the owner. One is stored under the group id with AdminRole 1, the other under
        /// the owner id with AdminRole 0.
        /// </summary>
        private async Task AddStoreGroupsInLocalDB(List<CreateGroupResponse> response)
        {
            await realm.WriteAsync(temprealm =>
            {
                foreach (var result in response)
                {
                    Friend AddGroup = new Friend
                    {
                        StorageId = result.GroupId,
                        DisplayName = result.DisplayName,
                        AccountId = result.OwnerId,
                        FileId = result.FileId,
                        IsGroup = true,
                        IsGroupDeleted = false,
                    };

                    // Upserting lets a group that is already stored be overwritten instead of
                    // failing.
                    temprealm.Add(AddGroup, true);

                    var member = new GroupParticipants()
                    {
                        StorageId = result.GroupId,
                        GroupId = AddGroup.StorageId,
                        Group = AddGroup,
                        MemberId = result.OwnerId,
                        AdminRole = 1,
                        DeletedBy = null,
                    };
                    temprealm.Add(member, false);
                    var owner = new GroupParticipants()
                    {
                        StorageId = result.OwnerId,
                        GroupId = AddGroup.GroupId,
                        Group = AddGroup,
                        MemberId = result.OwnerId,
                        AdminRole = 0,
                    };
                    temprealm.Add(owner, false);

                }
            });

        }
        /// <summary>
        /// Upserts the group's Friend row, then replaces its whole participant list with the one in
        /// the message, all in one transaction.
        /// </summary>
        private async Task SaveGroupParticipantsInLocalDB(SaveGroupParticipants participants)
        {
            await realm.WriteAsync(temprealm =>
            {                
                var newGroup = new Friend()
                {
                    AccountId = participants.GroupId,
                    DisplayName = participants.DisplayName,
                    StorageId = participants.GroupId,
                    FileId = participants.FileId,
                    IsGroup = true,
                    IsGroupDeleted = false,
                    CreatedAt = DateTimeOffset.Now,
                    ModifiedAt = DateTimeOffset.Now,
                    DeletedBy = null,
                };
                // CreatedAt and ModifiedAt are both set to now, so each save also overwrites the
                // stored creation time.
                temprealm.Add(newGroup, true);      
                
                if (newGroup.IsGroupDeleted == true) {
                    
                    var groupFriend = temprealm.All<Friend>().Where(c => c.StorageId == newGroup.StorageId).FirstOrDefault();                    
                    groupFriend.IsGroupDeleted = false;
                    temprealm.Add(groupFriend,true);
                }

                // Existing rows for the group are removed first, so members missing from the new
                // list do not remain.
                var existingParticipants = temprealm.All<GroupParticipants>().Where(c => c.GroupId == newGroup.StorageId);
                temprealm.RemoveRange(existingParticipants);

                foreach (var participant in participants.GroupChatParticipant)
                {
                    var newparticipant = new GroupParticipants()
                    {
                        MemberId = participant.MemberId,
                        GroupId = newGroup.StorageId,
                        Group = newGroup,                        
                        AdminRole = participant.AdminRole,                       
                        DeletedBy = participant.DeletedBy,
                        
                    };
                    temprealm.Add(newparticipant, true);
                    
                }
                
            });
        }
        /// <summary>
        /// Removes one draft of this account's for the given conversation. One-to-one drafts match
        /// on recipient and sender and must have no RepliedMessageId. Group drafts match on GroupId
        /// and sender only. Any other conversation type finds nothing, so nothing is removed.
        /// </summary>
        private async Task DeleteDraftMessageInLocalDB(DeleteDraftMessage draftMsg)
        {
            DraftMessage existedDraftMsg = null;
            switch (draftMsg.ConversationType)
            {
                case ConversationType.OneToOne:
                    existedDraftMsg = realm.All<DraftMessage>().Where(d => 
                    d.Recipient == draftMsg.RecipientId && d.Sender == _accountId
                    && d.RepliedMessageId == null).FirstOrDefault();
                    break;
                case ConversationType.Group:
                    existedDraftMsg = realm.All<DraftMessage>().Where(d => 
                    d.GroupId == draftMsg.RecipientId && d.Sender == _accountId).FirstOrDefault();
                    break;
            }
            // Only the first matching draft is removed; any further matches stay stored.
            if (existedDraftMsg != null)
            {
                realm.Write(() =>
                {
                    realm.Remove(existedDraftMsg);
                });
            }
        }

        /// <summary>
        /// Only the token of the passed message is used. The stored message with that token is
        /// marked tagged, and if none exists nothing changes.
        /// </summary>
        private async Task AddTagInLocalDB(Message message)
        {
            var item = realm.All<Message>().Where(u => u.MessageToken == message.MessageToken).FirstOrDefault();
            if (item != null)
            {
                realm.Write(() =>
                {
                    item.IsTagged = true;
                });
            }
        }

        /// <summary>
        /// Mirrors AddTagInLocalDB: clears the tag on the first stored message with the same token.
        /// </summary>
        private async Task RemoveTagInLocalDB(Message message)
        {
            var item = realm.All<Message>().Where(u => u.MessageToken == message.MessageToken).FirstOrDefault();
            if (item != null)
            {
                realm.Write(() =>
                {
                    item.IsTagged = false;
                });
            }
        }
    }
}
