/*
 * Deletes locally stored messages, recent-activity entries, file records and files on disk for one
 * account, and saves device records that arrive as actor messages. Each handler opens the
 * account's Realm through RealmDatabase.GetInstance(_accountId) and does each removal or upsert in
 * its own write transaction, so work done before a failure stays committed. Message types flagged
 * EnboxFile, EnteliDoxLink or MessageDrop keep their file items when messages or recents are
 * deleted. Results go out as messages to subscriber actors and as SendServerEventAck to the
 * sibling "../connection" actor. Most handlers catch and log exceptions instead of rethrowing
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Akka.Actor;
using Newtonsoft.Json;
using Akka.Event;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Realms;
using Serilog;
using System.IO;
using Landatro.CSuite.SharedClient.Services;
using System.Net.Http;
using Microsoft.AspNetCore.SignalR.Client;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Removes each listed message that exists locally, cleans up its files when its type
        /// carries file content, then refreshes recents for every sender and recipient involved.
        /// </summary>
        private void HandleDeleteMessages(DeleteMessages message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            var recentUsers = new List<string>();
            foreach (var msg in message.Messages)
            {
                try
                {
                    // SingleOrDefault throws if two stored messages share a token; the catch below
                    // logs it and the loop moves on to the next message.
                    var existedmsg = realm.All<Message>().Where(m => m.MessageToken == msg.MessageToken).SingleOrDefault();
                    if (existedmsg != null)
                    {
                        realm.Write(() =>
                        {
                            realm.Remove(existedmsg);
                            // Parties are recorded only when a stored copy was found, so unknown
                            // tokens leave recents untouched.
                            recentUsers.Add(msg.Sender);
                            recentUsers.Add(msg.Recipient);
                        });
                        // File cleanup is given the incoming msg, not the removed Realm object, so
                        // it never reads an object after its removal.
                        if (!msg.Type.HasFlag(MessageType.EnboxFile) && !msg.Type.HasFlag(MessageType.EnteliDoxLink) && !msg.Type.HasFlag(MessageType.MessageDrop)) //other than enboxfiles
                        {
                            RealmDatabase.DeleteFileItems(msg, _accountId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _log.Error("Exception at Deleting Message:", ex.Message);
                }
            }
            // Each file subscriber gets one FolderDelete with an empty name after the loop, even
            // when nothing was removed.
            foreach (var actorRef in FilesSubscribers)
            {
                actorRef.Tell(new FolderDelete(""));
            }
            // Distinct collapses repeated pairs: three deleted messages between A and B give the
            // list [A, B].
            RealmDatabase.UpdateRecents(recentUsers.Distinct().ToList(),_accountId);
        }

        private void HandleDeleteMessageForEveryOne(DeleteMessageForAll message)
        {
            if (message != null)
            {
                // Only tracking data triggers the local mark and the recents refresh; the event
                // ack below is independent of it.
                if (message.Messagetarackdata != null)
                {
                    MarkDeletedForAll(message);
                    var realm = RealmDatabase.GetInstance(_accountId);
                    var recentUsers = new List<string>();
                    var defaultMessage = string.Empty;
                    realm.Write(() =>
                    {
                        recentUsers.Add(_accountId);
                        recentUsers.Add(message.ConversationFriendId);
                        // The other party in the conversation is the conversation friend.
                        defaultMessage = message.ConversationFriendId;
                    });
                    RealmDatabase.UpdateRecents(recentUsers.Distinct().ToList(), _accountId);
                    //deleting messages always refreshing message
                    foreach (var user in recentUsers.Distinct())
                    {
                        foreach (var actorRef in RecentsSubscribers)
                        {
                            actorRef.Tell(new RecentsUpdated(user, RecentActivityType.Deleted));
                        }
                    }
                }
                if (!string.IsNullOrEmpty(message.EventId))
                {
                    // The ack goes out whenever an EventId is present, including when there was no
                    // tracking data to apply.
                    Context.ActorSelection("../connection").Tell(new SendServerEventAck(new List<string> { message.EventId }));
                }
            }
        }
        /// <summary>
        /// For each recent entry, removes every message exchanged with that user, their device
        /// message copies, their files where applicable, and finally the recent entry itself.
        /// </summary>
        private void HandleDeleteRecents(DeleteRecents message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            foreach (var recentItem in message.Messages)
            {
                // The try covers one recent item, so a failure skips the rest of that user's
                // cleanup and continues with the next user.
                try
                {
                    // ToList materializes the matches so that removing messages inside the loop
                    // does not change the collection being iterated.
                    var existedmsg = realm.All<Message>().Where(m => (m.Sender == recentItem.UserName || m.Recipient == recentItem.UserName)).OrderByDescending(x => x.CreatedAt).ToList();
                    if (existedmsg != null && existedmsg.Count > 0)
                    {
                        foreach (var msg in existedmsg)
                        {
                            // Device message copies sharing the token are removed before the
                            // message itself.
                            var devicemessagelist = realm.All<DeviceMessage>().Where(m => m.MessageToken == msg.MessageToken).ToList();
                            if (devicemessagelist != null && devicemessagelist.Count > 0)
                            {
                                realm.Write(() =>
                                {
                                    foreach (var deviceMessage in devicemessagelist)
                                    {
                                        realm.Remove(deviceMessage);
                                    }
                                });
                            }
                            if (!msg.Type.HasFlag(MessageType.EnboxFile) && !msg.Type.HasFlag(MessageType.EnteliDoxLink) && !msg.Type.HasFlag(MessageType.MessageDrop))
                            {
                                // The clone is taken before removal because a removed Realm object
                                // can no longer be read; the copy carries the token and type into
                                // file cleanup.
                                var clone = msg.Clone();
                                realm.Write(() =>
                                {
                                    realm.Remove(msg);
                                });
                                RealmDatabase.DeleteFileItems(clone, _accountId);
                            }
                            else
                            {
                                realm.Write(() =>
                                {
                                    realm.Remove(msg);
                                });
                            }
                        }
                    }
                    // The recent entry is removed last; SingleOrDefault throws if two entries
                    // share the user name, which the catch logs.
                    var existedmsg2 = realm.All<RecentActivity>().Where(m => m.UserName == recentItem.UserName).SingleOrDefault();
                    if (existedmsg2 != null)
                    {
                        realm.Write(() =>
                        {
                            realm.Remove(existedmsg2);
                        });
                    }
                   
                }
                catch (Exception ex)
                {
                    _log.Error("Exception at Deleting RecentActivity Items", ex.Message);
                }
            }
        }

        /// <summary>
        /// Removes the file record tied to a message's token, deletes the file on disk, and removes
        /// the containing folder when no record is left under the same parent.
        /// </summary>
        private void DeleteFileItems(Message message)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(_accountId);
                // If no file record matches, parentPath stays empty, so the emptiness check below
                // counts records whose Parent is empty.
                string parentPath = string.Empty;
                var existedFileItem = realm.All<FileItem>().Where(x => x.MessageToken == message.MessageToken).FirstOrDefault();
                if (existedFileItem != null)
                {
                    parentPath = existedFileItem.Parent;
                    realm.Write(() =>
                    {
                        realm.Remove(existedFileItem);
                    });
                }
                
                string filePath = SharedUtils.GetFileAbsolutePath(message, _accountId);
                if (!string.IsNullOrEmpty(filePath))
                {
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
                // Files and subfolders both count, so a folder that still has subfolders is kept.
                var files = realm.All<FileItem>().Where(x => x.Parent == parentPath).ToList();
                if (files.Count==0)
                {
                    // The folder deleted on disk is the one holding filePath, not a path rebuilt
                    // from parentPath.
                    DeleteDirectory(filePath, parentPath);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception at Deleting File Items:{0}", ex.Message);
            }
        }

        /// <summary>
        /// Deletes file records and files by FileId; one try wraps the whole loop, so an exception
        /// stops all remaining items.
        /// </summary>
        private void HandleDeleteEnboxFileItems(DeleteEnboxFileItems fileItems)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(_accountId);
                foreach (var item in fileItems.FileItems)
                {
                    var existedFileItem = realm.All<FileItem>().Where(x => x.FileId == item).FirstOrDefault();
                    if (existedFileItem != null)
                    {
                        var parentPath = existedFileItem.Parent;
                        var appSettings = new AppSettings();
                        var basePath = appSettings.InternalStorageBasePath;
                        // Base path and parent are joined by plain concatenation with no separator
                        // added, then the item name is appended by Path.Combine.
                        var filePath = Path.Combine($"{basePath}{parentPath}", existedFileItem.Name);
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                            }
                        }
                        var files = realm.All<FileItem>().Where(x => x.Parent == parentPath && x.IsDirectory == true);
                        if (files!=null)
                        {
                            // A parent folder whose last segment is enboxfiles is never handed to
                            // directory deletion.
                            if (!Path.GetFileName(parentPath).Equals("enboxfiles"))
                            {
                                RealmDatabase.DeleteDirectory(filePath, parentPath,_accountId);
                            }
                        }
                        // The record is removed only after the disk work, so a failure there
                        // leaves the record in place.
                        realm.Write(() =>
                        {
                            realm.Remove(existedFileItem);
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Error("Exception at Deleting File Items:{0}", ex.Message);
            }
        }
        /// <summary>
        /// Removes the folder record for parentPath and deletes the file's containing directory on
        /// disk with everything in it.
        /// </summary>
        private void DeleteDirectory(string filePath,string parentPath)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(_accountId);
                string folderDir = Path.GetDirectoryName(filePath);
                string folderDir1 = Path.GetDirectoryName(parentPath);
                // The text after the last slash is the folder name: "/docs/reports" gives
                // "reports"; with no slash, LastIndexOf returns -1 and the whole string is used.
                string folderName = parentPath.Substring( parentPath.LastIndexOf('/')+1);
                // The folder record is matched by its own parent and its FilePath; duplicates make
                // SingleOrDefault throw, which the catch logs.
                var folderItem = realm.All<FileItem>().Where(x => x.Parent == folderDir1 && x.FilePath == folderName).SingleOrDefault();
                if (folderItem != null)
                {
                    realm.Write(() =>
                    {
                        realm.Remove(folderItem);
                    });
                }
                if (Directory.Exists(folderDir))
                {
                    // Recursive delete removes any remaining files and subfolders on disk as well.
                    Directory.Delete(folderDir, true);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception at DeleteDirectory:{0}", ex.Message);
            }
        }

        private void HandleSaveDeviceMessage(SaveDeviceMessage message)
        {
            try
            {
                var realm = RealmDatabase.GetInstance(_accountId);
                realm.Write(() =>
                {
                    // Passing true updates an existing object with the same primary key instead of
                    // failing on a duplicate.
                    realm.Add(message.DeviceMessage, true);
                });
            }
            catch (Exception ex)
            {
                Log.Error("Exception at HandleSaveDeviceMessage : {0}", ex.Message);
            }
        }

        private void HandleSaveUserDevice(SaveUserDevice message)
        {
            var realm = RealmDatabase.GetInstance(_accountId);
            try
            {
                realm.Write(() =>
                {
                    // A Device record is upserted for any user, while DeviceInfo below is kept
                    // only for this account's own devices.
                    realm.Add(new Device { UserId = message.DeviceInfo.UserId, DeviceId = message.DeviceInfo.DeviceId }, true);
                    if (_accountId == message.DeviceInfo.UserId)
                    {
                        // Because this is an upsert, CreatedTime is reset to the current UTC time
                        // on every save of the same device.
                        realm.Add(new DeviceInfo { UserId = message.DeviceInfo.UserId, DeviceId = message.DeviceInfo.DeviceId, DeviceName = message.DeviceInfo.DeviceName, OSVersion = message.DeviceInfo.Version, Platform = message.DeviceInfo.DevicePlatform, CreatedTime = DateTimeOffset.UtcNow.UtcDateTime }, true);
                        foreach (var actorRef in DeviceSubscribers)
                        {
                            actorRef.Tell(new DevicesUpdated(message.DeviceInfo.DeviceId, DeviceActionType.Add, Errors.NoError));
                        }
                       
                    }
                    // The ack is sent inside the write block, so it goes out only when the adds
                    // before it did not throw.
                    Context.ActorSelection("../connection").Tell(new SendServerEventAck(new List<string> { message.EventId }));
                });
            }
            catch (Exception ex)
            {
                _log.Error("Exception at Saving UserDevice Receive Method:", ex.Message);
            }
        }
    }
}
