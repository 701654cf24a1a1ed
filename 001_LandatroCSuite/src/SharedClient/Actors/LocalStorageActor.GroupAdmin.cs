/*
 * Applies the results of group admin changes and group deletion to this account's local Realm
 * store, then sends an UpdateGroupInfo message to every actor in GroupInfoSubscribers. On success,
 * the admin handler copies the participant's IsAdmin flag and saves an event line in the group.
 * The deletion handler removes every participant row and marks the group entry as deleted. Any
 * exception is logged and ends the handler early, so subscribers are then told nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Serilog;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        #region Groups
        private void HandleMakeOrRemoveAsGroupAdminResult(MakeOrRemoveAsGroupAdminMessageResult response)
        {
            try
            {
                // A null result is dropped silently, with no store change and no notification.
                if (response != null)
                {
                    var friends = new List<string>();
                    if (response.Response == Errors.NoError)
                    {
                        var realm = RealmDatabase.GetInstance(_accountId);
                        if (response.Participant != null)
                        {
                            // SingleOrDefault gives null when the participant is not stored
                            // locally, which skips the update; two matching rows make it throw,
                            // and the catch only logs.
                            var isMemberExisted = realm.All<GroupParticipants>().Where(f => f.GroupId == response.GroupId && f.FriendId == response.Participant.UserId)
                                .SingleOrDefault();
                            if (isMemberExisted != null)
                            {
                                realm.Write(() =>
                                {
                                    isMemberExisted.IsAdmin = response.Participant.IsAdmin;
                                });
                                // The event text needs the friend's display name, so without a
                                // local friend record the flag still changes but no event line is
                                // saved.
                                var friend = RealmDatabase.GetFriend(response.Participant.UserId, _accountId);
                                if (friend != null)
                                {
                                    if (response.Participant.IsAdmin)
                                        SaveGroupEventMessage(response.GroupId, $"{friend.DisplayName} is now Admin",
                                            string.Empty, DateTimeOffset.UtcNow);
                                    else
                                        SaveGroupEventMessage(response.GroupId, $"You removed {friend.DisplayName} as admin",
                                            string.Empty, DateTimeOffset.UtcNow);
                                }
                            }
                        }
                        // The friends list stays empty here, so subscribers learn only the group
                        // id and that participants changed.
                        foreach (var subscriber in GroupInfoSubscribers)
                            subscriber.Tell(new UpdateGroupInfo(response.GroupId, Errors.NoError, ChangesType.GroupParticipantsUpdated, friends));
                    }
                    else
                    {
                        // On failure, the Response code from the result is passed on so
                        // subscribers can report it.
                        foreach (var subscriber in GroupInfoSubscribers)
                            subscriber.Tell(new UpdateGroupInfo(response.GroupId, response.Response, ChangesType.GroupParticipantsUpdated, new List<string>()));

                    }
                }
            }
            catch (Exception exception)
            {
                _log.Error("Exception at updating Make Or Remove As Group Admin Message Result message:{0}",
                    exception.Message);
            }
        }
        private void HandleRemoveGroupResult(RemoveGroupResult removeGroupResult)
        {
            try
            {
                if (removeGroupResult != null)
                {
                    var friends = new List<string>();
                    if (removeGroupResult.Response == Errors.NoError)
                    {
                        var realm = RealmDatabase.GetInstance(_accountId);
                        // ToList takes a fixed snapshot of the rows, so removing them inside the
                        // loop does not change what is being enumerated.
                        var participants = realm.All<GroupParticipants>()
                            .Where(f => f.GroupId == removeGroupResult.GroupId).ToList();
                        if (participants != null)
                        {
                            foreach (var item in participants)
                            {
                                // Each row is removed in its own write transaction, and FriendId
                                // is read before Remove because a removed object can no longer be
                                // read; three rows give three ids to subscribers.
                                realm.Write(() =>
                                {
                                    friends.Add(item.FriendId);
                                    realm.Remove(item);
                                });
                            }
                            // The group's own entry is looked up through GetFriend by GroupId; if
                            // it is found, it is flagged IsGroupDeleted rather than removed, and
                            // "Group deleted by you" is saved as an event.
                            var friend = RealmDatabase.GetFriend(removeGroupResult.GroupId, _accountId);
                            if (friend != null)
                            {
                                SaveGroupEventMessage(removeGroupResult.GroupId, "Group deleted by ", "you", DateTimeOffset.UtcNow);
                                realm.Write(() =>
                                {
                                    friend.IsGroupDeleted = true;
                                });
                            }
                        }
                    }
                    // This runs on success and failure alike; on failure friends is empty and the
                    // Response code is forwarded.
                    foreach (var subscriber in GroupInfoSubscribers)
                        subscriber.Tell(new UpdateGroupInfo(removeGroupResult.GroupId, removeGroupResult.Response, ChangesType.GroupRemoved, friends));
                }
            }
            catch (Exception exception)
            {
                _log.Error("Exception at Deleting Group,message:{0}",
                    exception.Message);
            }
        }
        #endregion
    }
}
