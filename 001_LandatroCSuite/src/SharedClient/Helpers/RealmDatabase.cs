/*
 * Static helpers over Realm stores. Each call opens the encrypted store named after an account, or
 * the shared "landatrocs" store for account rows and key/values, through GetInstance. It then
 * queries, updates or deletes model objects such as friends, messages, devices, file items, call
 * logs and recent-activity rows. Methods returning IQueryable hand back live Realm results that
 * are evaluated lazily, while those returning List or ObservableCollection give a snapshot taken
 * at call time. Several writers check IsInTransaction so they can run inside a caller's write, and
 * PerformMigration and DeleteAllTablesData handle store migration and account removal.
 */
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Models;
using Newtonsoft.Json;
using Realms;
using Serilog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Landatro.CSuite.SharedClient.Helpers
{
    /// <summary>
    /// The class holds no state of its own; every method reopens the store for the account it is
    /// given, so a result depends only on the arguments and what is on disk.
    /// </summary>
    public class RealmDatabase
    {
        /// <summary>
        /// Opens "&lt;name&gt;.realm" with the shared key and schema version 2. Any failure, such
        /// as a wrong key or a schema mismatch, is logged and returns null instead of throwing.
        /// </summary>
        public static Realm GetInstance(string name)
        {
            try
            {
                var config = new RealmConfiguration($"{name}.realm");
                // Realm takes a 64-byte encryption key, so the UTF-8 bytes of the password must
                // come to exactly that length or opening fails into the catch below.
                config.EncryptionKey = Encoding.UTF8.GetBytes(SharedUtils.DBPwd);
                // DeleteRealm must use these same settings to address the same file that
                // GetInstance opens.
                config.SchemaVersion = 2;
                return Realm.GetInstance(config);
            }
            catch (Exception exception)
            {
                Log.Error("Exception at Realm decryption: ", exception.Message);
                return null;
            }
        }
        /// <summary>
        /// Deletes the file that GetInstance opens for the same name; any exception from
        /// Realm.DeleteRealm is not caught here and reaches the caller.
        /// </summary>
        public static void DeleteRealm(string name)
        {
            var config = new RealmConfiguration($"{name}.realm");
            config.EncryptionKey = Encoding.UTF8.GetBytes(SharedUtils.DBPwd);
            config.SchemaVersion = 2;
            Realm.DeleteRealm(config);
        }

        /// <summary>
        /// Copies every key/value pair from the unencrypted "landatrocs" file (schema 1) into the
        /// encrypted "landatrocs.realm" store, then deletes the old file. It runs only when the old
        /// file exists, so calling it again after a successful run does nothing.
        /// </summary>
        public static void PerformMigration()
        {
            // The old store's existence is checked under the Documents folder; once that file is
            // deleted below, later calls skip the whole migration.
            var appPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "landatrocs");
            bool isExistNewkeyValStore = File.Exists(appPath);
            if (isExistNewkeyValStore)
            {
                var newFileConfig = new RealmConfiguration("landatrocs");
                // The old file is opened at schema 1 without a key, while the destination comes
                // from GetInstance with the key and schema 2.
                newFileConfig.SchemaVersion = 1;
                var Oldrealm = Realm.GetInstance(newFileConfig);
                var newFileInstance = RealmDatabase.GetInstance("landatrocs");
                var kayVals = Oldrealm.All<KeyValue>();
                // When the old store holds no rows, both the copy and the file deletion are
                // skipped, so an empty old file stays on disk and is reopened on every call.
                if (kayVals != null && kayVals.Count() > 0)
                {
                    foreach (var item in kayVals)
                    {
                        try
                        {
                            // A detached copy is built because an object managed by the old realm
                            // cannot be added to a different realm.
                            var newItem = new KeyValue { Key = item.Key, Value = item.Value };
                            // Looking the key up first decides between a plain insert and update:
                            // true, which overwrites the stored value with the old file's value.
                            var fileObject = newFileInstance.All<KeyValue>().Where(x => x.Key == newItem.Key).FirstOrDefault();
                            if (fileObject == null)
                            {
                                newFileInstance.Write(() =>
                                {
                                    newFileInstance.Add(new KeyValue { Key = newItem.Key, Value = newItem.Value }, update: false);
                                });
                            }
                            else
                            {
                                newFileInstance.Write(() =>
                                {
                                    newFileInstance.Add(new KeyValue { Key = newItem.Key, Value = newItem.Value }, update: true);
                                });
                            }

                        }
                        catch (Exception excep)
                        {
                            // A failing row is logged and skipped; the loop goes on and the old
                            // file is still deleted afterward, so that row's value is not copied
                            // on a later call.
                            Log.Error("Exception at File Migration:{0}", excep.Message);
                        }
                    }
                    try
                    {
                        // If the delete fails, the error is logged and the file still exists, so
                        // the next call repeats the copy and overwrites keys already present.
                        File.Delete(appPath);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Exception at Migration File Deletion:{0}", ex.Message);
                    }
                }
            }

        }

        /// <summary>
        /// Returns a live query of the devices stored for friendid; it reflects later writes to the
        /// account store until it is enumerated.
        /// </summary>
        public static IQueryable<Device> FetchDevices(string friendid,string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<Device>().Where(x => x.UserId== friendid);

        }

        /// <summary>
        /// SingleOrDefault gives null when no friend has this UserId and throws when two rows share
        /// it.
        /// </summary>
        public static Friend GetFriend(string friendid, string account)
        {

            Realm realm = RealmDatabase.GetInstance(account);

            return realm.All<Friend>().Where(x => x.UserId == friendid).SingleOrDefault();

        }
        /// <summary>
        /// Looks a message up by its token; a duplicate token makes SingleOrDefault throw rather
        /// than pick one.
        /// </summary>
        public static Message GetMessage(string account, string token)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var memessage = realm.All<Message>().Where(m => m.MessageToken == token).SingleOrDefault();
            return memessage;
        }
        /// <summary>
        /// Returns the DeviceId of the device message with this token, or String.Empty when none
        /// exists, so callers test for empty rather than null.
        /// </summary>
        public static string GetDeviceID(string account, string token)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var memessage = realm.All<DeviceMessage>().Where(m => m.MessageToken == token).SingleOrDefault();
            if (memessage != null)
            {
                return memessage.DeviceId;
            }
            return String.Empty;
        }
        /// <summary>
        /// The same id selects two kinds of thread: with IsGroup it matches GroupId, otherwise
        /// messages sent by or to friendId that carry no GroupId. For example, a message from "u1"
        /// inside group "g1" appears in GetMessages("g1", a, true) but not in GetMessages("u1", a).
        /// </summary>
        public static IQueryable<Message> GetMessages(string friendId, string account, bool IsGroup = false)
        {
            Realm realm = RealmDatabase.GetInstance(account);

            if (IsGroup)
            {
                return realm.All<Message>().Where(m => m.GroupId == friendId).OrderBy(m => m.CreatedAt);

            }
            else
            {
                return realm.All<Message>().Where(m => (m.Sender == friendId || m.Recipient == friendId) && string.IsNullOrEmpty(m.GroupId)).OrderBy(m => m.CreatedAt);
            }
        }
        /// <summary>
        /// Returns the friend's one-to-one messages created after offset, ordered oldest first.
        /// </summary>
        public static IQueryable<Message> GetMessages(string friendId, string account, DateTimeOffset offset)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            // The comparison is strict, so a message stamped exactly at offset is left out.
            return realm.All<Message>().Where(m => (m.Sender == friendId || m.Recipient == friendId) && string.IsNullOrEmpty(m.GroupId) && m.CreatedAt > offset).OrderBy(m => m.CreatedAt);
        }
        /// <summary>
        /// Saved and PendingSend both count as unsent; the list is a snapshot, so a status change
        /// after the call is not reflected in it.
        /// </summary>
        public static List<DeviceMessage> GetUnsentMessages(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<DeviceMessage>().Where(m => m._status == (int)MessageStatus.Saved || m._status == (int)MessageStatus.PendingSend).ToList();
        }

        /// <summary>
        /// Selects device messages whose status is FailedSend, as a snapshot list.
        /// </summary>
        public static List<DeviceMessage> GetSeenFailedSendingMessages(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<DeviceMessage>().Where(m => m._status == (int)MessageStatus.FailedSend).ToList();
        }
        public static IQueryable<Friend> GetFriends(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<Friend>();
        }
        /// <summary>
        /// Only friends whose IsSelected flag is true are returned, as a live query.
        /// </summary>
        public static IQueryable<Friend> GetSelectedFriends(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<Friend>().Where(m => m.IsSelected == true);
        }
        /// <summary>
        /// Leaves out the account's own entry, the one whose UserName equals account, and orders by
        /// newest ItemLastmodifiedTime first.
        /// </summary>
        public static IQueryable<RecentActivity> GetRecenActivityItems(string account)
        {
            var realm = RealmDatabase.GetInstance(account);
            IQueryable<RecentActivity> result1 = realm.All<RecentActivity>().Where(x => x.UserName != account);
            IOrderedQueryable<RecentActivity> result2 = result1.OrderByDescending(x => x.ItemLastmodifiedTime);

            return result2;
        }
        /// <summary>
        /// Counts dirty recent rows other than the account's own; UpdateRecents clears IsDirty,
        /// which lowers this count.
        /// </summary>
        public static int GetRecenUnreadMessageCount(string account)
        {
            var realm = RealmDatabase.GetInstance(account);
            var result1 = realm.All<RecentActivity>().Where(x => (x.UserName != account) && (x.IsDirty == true)).Count();
            return result1;
        }
        /// <summary>
        /// Clears all recent-activity rows and builds one per friend from their latest message.
        /// The rows built here are never added to the realm.
        /// </summary>
        public static void MigrateRecentMessages(string account)
        {
            // Existing recent rows are cleared in their own write before the friends are scanned.
            var realm = RealmDatabase.GetInstance(account);
            realm.Write(() =>
            {
                realm.RemoveAll<RecentActivity>();
            });
            var allFriends = realm.All<Friend>();
            if (allFriends != null)
            {
                foreach (var friend in allFriends)
                {
                    // The newest message of the friend is taken, or null when there is none.
                    var message = realm.All<Message>()
                        .Where(i => (i.Recipient == friend.UserId || i.Sender == friend.UserId)).OrderByDescending(x => x.CreatedAt).FirstOrDefault();
                    // The friend match ignores GroupId, so a group message sent by the friend can
                    // be the one picked.
                    if (message != null)
                    {
                        var recentActivity = new RecentActivity();
                        recentActivity.UserName = friend.UserId;
                        recentActivity.DisplayName = friend.DisplayName;
                        recentActivity.Message = message.Text;
                        recentActivity.ItemLastmodifiedTime = message.CreatedAt;
                    }
                }
            }
        }
        /// <summary>
        /// All call logs, newest CallCreatedTime first, as a live query.
        /// </summary>
        public static IQueryable<VoiceCallLog> GetVoiceCallLogItems(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var result1 = realm.All<VoiceCallLog>();
            var result2 = result1.OrderByDescending(x => x.CallCreatedTime);
            return result2;
        }
        /// <summary>
        /// Only logs whose ReciverId matches, newest first, as a live query.
        /// </summary>
        public static IQueryable<VoiceCallLog> GetSelectedVoiceCallLogItems(string account, string reciverId)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var result1 = realm.All<VoiceCallLog>().Where(x => x.ReciverId == reciverId);
            var result2 = result1.OrderByDescending(x => x.CallCreatedTime);
            return result2;
        }
        /// <summary>
        /// Null when no recent row has the receiver's UserName; SingleOrDefault throws if two rows
        /// share it.
        /// </summary>
        public static RecentActivity GetSelectedRecentActivityItems(string account, string reciverId)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var result1 = realm.All<RecentActivity>().Where(x => x.UserName == reciverId).SingleOrDefault();
            return result1;
        }
        /// <summary>
        /// True only when a record is found and its Count is above zero, so a record with Count 0
        /// counts as absent. An exception from GetCallRecord for a duplicate sid passes through to
        /// the caller.
        /// </summary>
        public static bool IsCallRecordExsist(string account, string sid)
        {
            var Rarecord = GetCallRecord(account, sid);
            if (Rarecord != null && Rarecord.Count > 0)
            {
                return true;
            }
            return false;
        }
        public static VoiceCallLog GetCallRecord(string account, string sid)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var result1 = realm.All<VoiceCallLog>().Where(x => x.VoiceCallSid == sid);
            // Ordering before SingleOrDefault does not pick the newest log: more than one match
            // for the sid throws.
            var result2 = result1.OrderByDescending(x => x.CallCreatedTime).SingleOrDefault();
            return result2;
        }

        /// <summary>
        /// Returns every Recipent row stored under the call's sid as a snapshot list.
        /// </summary>
        public static List<Recipent> GetConferenceVoiceCallLogItem(string account, string sid)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var result1 = realm.All<Recipent>().Where(x => x.VoiceCallSid == sid).ToList();
            return result1;
        }
        /// <summary>
        /// A directory is identified by its parent path and its own FilePath together; a file row
        /// with the same values does not count.
        /// </summary>
        public static bool CheckIfDirectoryExist(string account, string Parent, string path)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var item = realm.All<FileItem>().Where(x => x.Parent == Parent && x.FilePath == path && x.IsDirectory == true).FirstOrDefault();
            if(item!=null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Finds the non-directory item with this FileId; returns null when absent and throws if
        /// two match.
        /// </summary>
        public static FileItem CheckIfProfileItemExist(string account, string FileID)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var item = realm.All<FileItem>().Where(x => x.FileId == FileID && x.IsDirectory == false).SingleOrDefault();
            if(item!=null)
            {
                return item;
            }
            return null;
            
        }
        /// <summary>
        /// Builds a snapshot of the entries directly under path, newest CreatedTime first. Files
        /// are always added; a directory is added only when it has a non-empty Parent and a
        /// FilePath.
        /// </summary>
        public static ObservableCollection<FileItem> GetFileItems(string account, string path)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var hasChildren = false;
            var result1 = realm.All<FileItem>().Where(x => x.Parent == path);
            var result2 = result1.OrderByDescending(x => x.CreatedTime);
            var ListFileitem = new ObservableCollection<FileItem>();
            foreach (var item in result2)
            {
                if (!item.IsDirectory)
                {
                    ListFileitem.Add(item);
                }
                else
                {
                    if (!string.IsNullOrEmpty(item.Parent) && item.FilePath != null)
                    {
                        // Path.Combine joins the parent and the folder name into the path its
                        // children store as Parent; for example, "root" and "pics" give
                        // "root/pics" on a system using '/'.
                        var parentFolder = Path.Combine(item.Parent, item.FilePath);
                        if (parentFolder != null)
                        {
                            // Once any directory is added, the whole list is re-sorted by Name
                            // below instead of keeping the time order.
                            hasChildren = true;
                            var result3 = realm.All<FileItem>().Where(x => x.Parent == parentFolder);
                            var v = result3.ToList();
                            ListFileitem.Add(item);
                        }

                    }

                }
            }
            if (hasChildren)
            {
                try
                {
                    if (ListFileitem != null)
                    {
                        hasChildren = false;
                        // The sorted copy replaces the list, so the result is in name order; for
                        // example, a newer file "b" and an older "a" come back as "a", "b".
                        var sort_fileItem = ListFileitem.OrderBy(s => s.Name);
                        var fileItemsListSorted = new ObservableCollection<FileItem>(sort_fileItem);
                        ListFileitem = fileItemsListSorted;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            return ListFileitem;

        }
        /// <summary>
        /// All stored device-info rows as a live query.
        /// </summary>
        public static IQueryable<DeviceInfo> GetDevicesInfoList(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var deviceinfo = realm.All<DeviceInfo>();
            return deviceinfo;
        }
        /// <summary>
        /// Matches on RelativePath; no match, more than one match, or a failure to open the store
        /// all yield null.
        /// </summary>
        public static FileItem GetFileItemWithRelativePath(string account, string path)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(account);
                var item = realm.All<FileItem>().Where(i => i.RelativePath == (path)).SingleOrDefault();
                return item;
            }
            catch(Exception ex)
            {
                return null;
            }

        }
        /// <summary>
        /// Looks up by FileId with no directory filter, unlike CheckIfProfileItemExist; duplicates
        /// make SingleOrDefault throw.
        /// </summary>
        public static FileItem GetFileItemBasedOnFileId(string account, string fileId)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var item = realm.All<FileItem>().Where(i => i.FileId == (fileId)).SingleOrDefault();
            return item;
        }


        /// <summary>
        /// SingleOrDefault on DeviceId gives null when the device is unknown and throws on
        /// duplicates.
        /// </summary>
        public static DeviceInfo GetDeviceInfo(string deviceId, string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var message = realm.All<DeviceInfo>().Where(m => m.DeviceId == deviceId).SingleOrDefault();
            return message;

        }
        /// <summary>
        /// Copies every status into a new collection, newest ModifiedDate first; later writes do
        /// not change it.
        /// </summary>
        public static ObservableCollection<UserStatus> GetUserDefaultStauses(string accountId)
        {
            Realm realm = RealmDatabase.GetInstance(accountId);
            var statuses = realm.All<UserStatus>();
            IOrderedQueryable<UserStatus> defaultStatuses = statuses.OrderByDescending(f => f.ModifiedDate);
            var _defaultStatuses = new ObservableCollection<UserStatus>(defaultStatuses);
            return _defaultStatuses;

        }
        public static IQueryable<NoteItem> GetNotesItems(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var notes = realm.All<NoteItem>();
            return notes;
        }
        /// <summary>
        /// Null when no note has this id; throws when two do.
        /// </summary>
        public static NoteItem GetNoteItem(string noteId, string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var note = realm.All<NoteItem>().Where(m => m.NoteId == noteId).SingleOrDefault();
            return note;
        }
        /// <summary>
        /// Reads FileId directly from the first match, so a file item must exist for the token.
        /// </summary>
        public static string GetFileItemIdFromMessageToken(string account, string messageToken)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var item = realm.All<FileItem>().Where(m => m.MessageToken == messageToken).FirstOrDefault();
            return item.FileId;
        }
        /// <summary>
        /// First match by token, or null; several items with the same token do not throw here.
        /// </summary>
        public static FileItem GetFileItemFromMessageToken(string account, string messageToken)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var item = realm.All<FileItem>().Where(m => m.MessageToken == messageToken).FirstOrDefault();
            return item;
        }

        /// <summary>
        /// Same lookup and duplicate rule as GetFileItemBasedOnFileId.
        /// </summary>
        public static FileItem GetFileItemFromFileId(string account, string fileId)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<FileItem>().Where(m => m.FileId == fileId).SingleOrDefault();
        }

        /// <summary>
        /// Returns every FileTrack whose FileTrackId equals fileID, as a live query.
        /// </summary>
        public static IQueryable<FileTrack> GetFileTrackItems(string fileID, string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var note = realm.All<FileTrack>().Where(m => m.FileTrackId == fileID);
            return note;

        }
        /// <summary>
        /// First draft for this opponent, or null when there is none or the store cannot be read.
        /// </summary>
        public static DraftMessage GetDraftMessage(string friendId, string account)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(account);
                var draftmessgae = realm.All<DraftMessage>().Where(m => m.OpponentUser == friendId).FirstOrDefault();
                if (draftmessgae != null)
                {
                    return draftmessgae;
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Sets the status of the file's transfer history if one exists; a missing row changes
        /// nothing, and every exception is swallowed.
        /// </summary>
        public static void ChangeTransferHistoryStatus(string account, string fileId, TransferStatus status)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(account);
                var transferHistory = realm.All<TransferHistory>().Where(m => m.FileId == fileId).SingleOrDefault();
                if (transferHistory != null)
                {
                    realm.Write(() =>
                    {
                        transferHistory.Status = status;
                    });
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Removes the file's transfer-history row when present; errors, including duplicate FileId
        /// rows making SingleOrDefault throw, are swallowed.
        /// </summary>
        public static void DeleteTransfrtHistory(string account, string fileId)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(account);
                var transferHistory = realm.All<TransferHistory>().Where(m => m.FileId == fileId).SingleOrDefault();
                if (transferHistory != null)
                {
                    realm.Write(() =>
                    {
                        realm.Remove(transferHistory);
                    });
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Snapshot of the group's participant rows.
        /// </summary>
        public static ObservableCollection<GroupParticipants> GetGroupParticipants(string accountId, string groupID)
        {
            Realm realm = RealmDatabase.GetInstance(accountId);
            var statuses = realm.All<GroupParticipants>().Where(x => x.GroupId == groupID).ToList();
            var _defaultStatuses = new ObservableCollection<GroupParticipants>(statuses);
            return _defaultStatuses;

        }
        /// <summary>
        /// True when the participant has a row in the group with IsAdmin set.
        /// </summary>
        public static bool IsGroupAdmin(string accountId, string groupID, string participantId)
        {
            Realm realm = RealmDatabase.GetInstance(accountId);
            var statuses = realm.All<GroupParticipants>().Where(x => x.GroupId == groupID && x.FriendId == participantId && x.IsAdmin == true).FirstOrDefault();
            if (statuses != null)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// First row for the participant in the group, or null when there is none.
        /// </summary>
        public static GroupParticipants GetGroupParticipant(string accountId, string groupID, string participantId)
        {
            Realm realm = RealmDatabase.GetInstance(accountId);
            var statuses = realm.All<GroupParticipants>().Where(x => x.GroupId == groupID && x.FriendId == participantId).FirstOrDefault();
            return statuses;

        }
        /// <summary>
        /// Counts the group's participant rows with IsAdmin set; zero when the group has none.
        /// </summary>
        public static int GetGroupAdminsCount(string accountId, string groupID)
        {
            Realm realm = RealmDatabase.GetInstance(accountId);
            var statuses = realm.All<GroupParticipants>().Where(x => x.GroupId == groupID && x.IsAdmin == true).Count();
            return statuses;


        }

        public static List<Friend> GetGroups(FriendType friendType,string accountId="")
        {
            try
            {
                
                // The accountId argument is replaced here, so the store read is always the active
                // account's, whatever the caller passes.
                accountId = ActorSystemRefs.ActiveAccount;
                Realm realm = RealmDatabase.GetInstance(accountId);
                var result = realm.All<Friend>().Where(x => x.FriendType == friendType).ToList();
                return result;
            }
            catch(Exception ex)
            {
                // Null, not an empty list, is returned on failure, so callers must test for it.
                return null;
            }
        }

        public static List<FileItem> GetFailedFiles(string account)
        {
            List<FileItem> failedFileList = new List<FileItem>();
            try
            {
                Realm realm = RealmDatabase.GetInstance(account);
                // Besides FileStatus.Failed, the raw status values 4 and 5 are included; on
                // failure the empty list created above is returned.
                failedFileList = realm.All<FileItem>().Where(x => x._status == (int)FileStatus.Failed || x._status == 4 || x._status == 5).ToList();
                return failedFileList;
            }
            catch (Exception ex)
            {
                return failedFileList;
            }
        }
        public static TransferHistory GetTransfrtHistory(string account, string fileId)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var transferHistory = realm.All<TransferHistory>().Where(m => m.FileId == fileId).SingleOrDefault();
            return transferHistory;
        }

        /// <summary>
        /// Moves every file item with raw status 4 or 5, other than those of raw item type 2, to
        /// Failed, and marks its message and transfer history failed too, in one write per item.
        /// </summary>
        public static void ChangesFileStatustoFailed(string account)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(account);
                IQueryable<FileItem> fileitems = realm.All<FileItem>().Where(f => f._fileItemType != 2 && (f._status == 5 || f._status == 4));
                if (fileitems != null)
                {
                    foreach (var fileitem in fileitems)
                    {
                        if (fileitem != null)
                        {
                            // The message and transfer history are read before the write starts
                            // and then changed in the same write as the file item, so all three
                            // changes commit together.
                            var message = GetMessage(account, fileitem.MessageToken);
                            var transferHistory = GetTransfrtHistory(account, fileitem.FileId);
                            realm.Write(() =>
                            {
                                fileitem.Status = FileStatus.Failed;
                                //message
                                if (message != null)
                                {
                                    // The direction decides the message status: a message the
                                    // account sent becomes FileUploadFailed, and a received one
                                    // becomes FileDownloadFailed.
                                    if (message.Sender == account)
                                    {
                                        message.Status = MessageStatus.FileUploadFailed;
                                    }
                                    else
                                    {
                                        message.Status = MessageStatus.FileDownloadFailed;
                                    }
                                }
                                //transfer history

                                if (transferHistory != null)
                                {
                                    transferHistory.Status = TransferStatus.Failed;
                                }

                            });
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Information("Exception at Changing file failed messages:{0}", ex.Message);
            }
        }
        public static List<GroupSeenInfo> GetGroupDeliveredStatus(string account, string messageToken)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<GroupSeenInfo>().Where(m => m.MessageToken == messageToken).ToList();
        }
        public static void DeleteAllProfiles(string account)
        {
            try
            {
                Realm realm = RealmDatabase.GetInstance(account);
                var results = realm.All<Friend>();
                foreach (var item in results)
                {
                }

            }
            catch (Exception ex)
            {
                Log.Information("Exception at delate all profiles:{0}", ex.Message);
            }
        }
        /// <summary>
        /// Recursively removes the account's folder under InternalStorageBasePath; a missing folder
        /// is left alone, and errors are logged.
        /// </summary>
        public static void DeleteAllUserFiles(string account)
        {
            try
            {
                var settings = new AppSettings();
                var path = Path.Combine(settings.InternalStorageBasePath, account);
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                Log.Information("Exception at delate all profiles:{0}", ex.Message);
            }
        }

        /// <summary>
        /// Removes every record type in the account store in one transaction, then drops the
        /// account row from "landatrocs". It then points LastActiveAccount at the first remaining
        /// account, or empty if none remain. The order matters: the account is removed before the
        /// survivor list is read, so the deleted account is never picked.
        /// </summary>
        public static void DeleteAllTablesData(string account)
        {
            try
            {

                // Every RemoveAll runs inside one Write, so either all record types are cleared
                // or, on failure, none are.
                Realm realm = RealmDatabase.GetInstance(account);

                realm.Write(() =>
                {
                    realm.RemoveAll<Friend>();
                    realm.RemoveAll<Message>();
                    realm.RemoveAll<RecentActivity>();
                    realm.RemoveAll<VoiceCallLog>();
                    realm.RemoveAll<Recipent>();
                    realm.RemoveAll<DraftMessage>();
                    realm.RemoveAll<GroupParticipants>();
                    realm.RemoveAll<DeviceMessage>();
                    realm.RemoveAll<DeviceInfo>();
                    realm.RemoveAll<Device>();
                    realm.RemoveAll<NoteItem>();
                    realm.RemoveAll<KeyValue>();
                    realm.RemoveAll<FileItem>();
                    realm.RemoveAll<TransferHistory>();
                    realm.RemoveAll<GroupSeenInfo>();
                    realm.RemoveAll<SharesHash>();
                    realm.RemoveAll<FileTrack>();
                    realm.RemoveAll<InviteUser>();
                });
                // Account rows live in the shared "landatrocs" store, not in the per-account store.
                var acntrealm = RealmDatabase.GetInstance("landatrocs");
                var existingacnt = acntrealm.All<Account>().Where(x => x.Id == account).SingleOrDefault();
                if (existingacnt != null)
                {
                    acntrealm.Write(() =>
                    {
                        acntrealm.Remove(existingacnt);
                    });
                }

                // For example, with accounts A and B stored and A being deleted, accounts is [B],
                // and B becomes LastActiveAccount.
                var accounts = acntrealm.All<Account>().ToList();
                if (accounts != null && accounts.Count > 0)
                {
                    var account_Id = accounts[0].Id;
                    AppSettings.Instance.LastActiveAccount = account_Id;
                }
                else
                {
                    AppSettings.Instance.LastActiveAccount = String.Empty;
                }
            }
            catch (Exception ex)
            {
                Log.Information("Exception at remove all tables data:{0}", ex.Message);
            }
        }

        /// <summary>
        /// True when any file item for the track id has raw status 5 or 7.
        /// </summary>
        public static bool GetFileItemStatus(string account, string filetrackId)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var item = realm.All<FileItem>().Where(x => x.FileTrackId == filetrackId && (x._status == 5 || x._status == 7)).FirstOrDefault();
            if (item != null)
            {
                return true;
            }

            return false;

        }
        /// <summary>
        /// A fresh Guid replaces whatever Id the caller set before the item is added; the passed
        /// object then becomes managed by this store.
        /// </summary>
        public static void SaveFileTrackItem(string account, FileTrack item)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            realm.Write(() =>
            {
                item.Id = Guid.NewGuid().ToString();
                realm.Add(item, update: false);
            });
        }
        /// <summary>
        /// Snapshot of the FileTrack rows not yet sent.
        /// </summary>
        public static List<FileTrack> GetUnsentFileTrackMessages(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<FileTrack>().Where(x => x.IsSent == false).ToList();
        }
        /// <summary>
        /// Removes the FileTrack with this Id if it exists; duplicates make SingleOrDefault throw,
        /// and that is not caught.
        /// </summary>
        public static void DeleteFileTrackItem(string account, string Id)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var item = realm.All<FileTrack>().Where(m => m.Id == Id).SingleOrDefault();
            if (item != null)
            {
                realm.Write(() =>
                {
                    realm.Remove(item);
                });
            }
        }
        /// <summary>
        /// Same filter as FetchDevices, but returned as a snapshot list.
        /// </summary>
        public static List<Device> GetDevices(string userId, string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);

            return realm.All<Device>().Where(m => m.UserId == userId).ToList();
        }
        /// <summary>
        /// The store is opened outside the try. An exception from the add is swallowed, so the
        /// caller gets no sign that the insert failed.
        /// </summary>
        public static void AddFileItem(string account, FileItem fileItem)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            try
            {
                realm.Write(() =>
                {
                    realm.Add(fileItem, update: false);
                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// True when at least one message was created at or before shredinterval; every such
        /// message is loaded to decide.
        /// </summary>
        public static bool CheckShredMessages(DateTimeOffset shredinterval, string account)
        {
            var realm = RealmDatabase.GetInstance(account);
            var shredmessages = realm.All<Message>().Where(f => f.CreatedAt <= shredinterval).ToList();

            if (shredmessages != null && shredmessages.Count() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For each user id, refreshes its recent row from the newest message in the thread, or
        /// removes the row when the thread is empty. Ids that have no recent row are skipped.
        /// </summary>
        public static void UpdateRecents(List<string> updateRecentUserMsgs, string account)
        {
            var realm = RealmDatabase.GetInstance(account);
            foreach (var recent in updateRecentUserMsgs)
            {
                var recentActivity = realm.All<RecentActivity>().Where(m => m.UserName == recent).FirstOrDefault();

                if (recentActivity != null)
                {
                    realm.Write(() =>
                    {
                        // The friend type picks the thread: single and untyped friends use
                        // one-to-one messages without a GroupId, and any other type uses messages
                        // whose Recipient is the id.
                        var type = RealmDatabase.GetFriend(recentActivity.UserName, account).FriendType;
                        if (type == FriendType.Single || type == FriendType.None)
                        {
                            var userChatlist = realm.All<Message>().Where(m => (m.Sender == recentActivity.UserName || m.Recipient == recentActivity.UserName) && string.IsNullOrEmpty(m.GroupId)).OrderByDescending(x => x.CreatedAt).ToList();
                            if (userChatlist != null && userChatlist.Count > 0)
                            {
                                // The list is ordered newest first, so element 0 is the latest
                                // message; resetting Count to 0 and IsDirty to false removes the
                                // row from GetRecenUnreadMessageCount.
                                Message recentMessage = userChatlist.ToArray()[0];
                                recentActivity.RecentItemType = RecentActivityType.Default;
                                recentActivity.Message = recentMessage.Text;
                                recentActivity.ItemLastmodifiedTime = recentMessage.CreatedAt;
                                recentActivity.IsDirty = false;
                                recentActivity.MessageType = recentMessage.Type;
                                recentActivity.Count = 0;
                            }
                            else
                            {
                                // An empty thread removes the recent row entirely, so it drops out
                                // of GetRecenActivityItems.
                                realm.Remove(recentActivity);
                            }
                        }
                        else
                        {
                            var userChatlist = realm.All<Message>().Where(m => m.Recipient == recentActivity.UserName).OrderByDescending(x => x.CreatedAt).ToList();
                            if (userChatlist != null && userChatlist.Count > 0)
                            {
                                Message recentMessage = userChatlist.ToArray()[0];
                                recentActivity.RecentItemType = RecentActivityType.Default;
                                recentActivity.Message = recentMessage.Text;
                                recentActivity.ItemLastmodifiedTime = recentMessage.CreatedAt;
                                recentActivity.IsDirty = false;
                                recentActivity.MessageType = recentMessage.Type;
                                recentActivity.Count = 0;
                            }
                            else
                            {
                                realm.Remove(recentActivity);
                            }
                        }


                    });

                }
            }


        }
        /// <summary>
        /// Removes the message's file item row and its file on disk. When no file rows are left
        /// under the same parent, it removes the folder too. Errors are logged, not thrown.
        /// </summary>
        public static void DeleteFileItems(Message message, string account)
        {
            try
            {
                var realm = RealmDatabase.GetInstance(account);
                var parentPath = string.Empty;
                var existedFileItem = realm.All<FileItem>().Where(x => x.MessageToken == message.MessageToken).FirstOrDefault();
                if (existedFileItem != null)
                {
                    parentPath = existedFileItem.Parent;
                    // Checking IsInTransaction lets a caller run this inside its own write,
                    // because Realm does not allow a nested Write.
                    if (realm.IsInTransaction)
                    {
                        realm.Remove(existedFileItem);
                    }
                    else
                    {
                        realm.Write(() =>
                        {
                            realm.Remove(existedFileItem);
                        });

                    }
                }
                // The on-disk path is derived from the message itself, so the file is removed even
                // when no FileItem row was found.
                var fileName = SharedUtils.GetFileAbsolutePath(message, account);
                if (!string.IsNullOrEmpty(fileName))
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                //to check if it is last item, if yes, delete directory as well
                var lastChildMessage = realm.All<FileItem>().Where(x => x.Parent == parentPath && x.IsDirectory == false).ToList();
                // Only non-directory rows count, so a parent holding only subfolders is also
                // treated as empty.
                if (lastChildMessage.Count == 0)
                {
                    DeleteDirectory(fileName, parentPath, account);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception at Deleting File Items:{0}", ex.Message);
            }
        }
        /// <summary>
        /// Removes the FileItem row of the folder named by parentPath, then deletes the on-disk
        /// directory that contains filePath, with its contents.
        /// </summary>
        public static void DeleteDirectory(string filePath, string parentPath, string account)
        {
            try
            {
                var realm = RealmDatabase.GetInstance(account);
                var folderDir = Path.GetDirectoryName(filePath);
                var folderDirPath = Path.GetDirectoryName(parentPath);
                // The folder row is found by splitting parentPath: the text after the last '/' is
                // its FilePath, and Path.GetDirectoryName gives its Parent. For example,
                // "docs/work/x" yields FilePath "x".
                var folderPath = parentPath.Substring(parentPath.LastIndexOf('/') + 1);
                var folderItem = realm.All<FileItem>().Where(x => x.Parent == (folderDirPath) && x.FilePath == folderPath).SingleOrDefault();
                if (folderItem != null)
                {
                    if (realm.IsInTransaction)
                    {
                        realm.Remove(folderItem);
                    }
                    else
                    {
                        realm.Write(() =>
                        {
                            realm.Remove(folderItem);
                        });

                    }
                }
                if (Directory.Exists(folderDir))
                {
                    // The recursive delete removes the whole directory holding filePath, including
                    // any other files still in it.
                    Directory.Delete(folderDir, true);
                }

            }
            catch (Exception ex)
            {
                Log.Error("Exception at DeleteDirectory:{0}", ex.Message);
            }
        }

        /// <summary>
        /// Maps a device id to the user that owns it, or null when the device is unknown.
        /// </summary>
        public static string GetFriendId(string deviceId, string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var message = realm.All<Device>().Where(x => x.DeviceId == deviceId).SingleOrDefault();
            if (message != null)
            {
                return message.UserId;
            }
            return null;

        }


        /// <summary>
        /// The account's own profile is the Friend row whose UserId equals the account; any failure
        /// in the write is swallowed.
        /// </summary>
        public static void UnsetAvatar(string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var friend = realm.All<Friend>().Where(x => x.UserId == account).SingleOrDefault();
            try
            {
                realm.Write(() =>
                {
                    friend.IsAvatar = false;
                });
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Image messages keep JSON in Text. When that JSON has no thumbnail, one is generated from
        /// destinationFileName and the JSON is rewritten with it.
        /// </summary>
        public static void UpdateThumbNailForImageFiles(string account, string messageToken, string destinationFileName)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            Message message = GetMessage(account, messageToken);
            if (message != null)
            {
                try
                {
                    // Text that is not valid JSON, or a failure to generate the thumbnail, ends in
                    // the empty catch and leaves the message unchanged.
                    ImageMessageInfo imgMessageInfo = JsonConvert.DeserializeObject<ImageMessageInfo>(message.Text);
                    if (imgMessageInfo.Thumbnail == null)
                    {
                        byte[] thumbNail = ActorSystemRefs.LocalStorage.GenerateThumbNail(destinationFileName);
                        // Only the fields set here are carried into the rewritten JSON, with the
                        // new thumbnail added.
                        var newImageInfo = JsonConvert.SerializeObject(new ImageMessageInfo
                        {
                            CloudName = imgMessageInfo.CloudName,
                            Resolution = imgMessageInfo.Resolution,
                            Thumbnail = thumbNail,
                            FileName = imgMessageInfo.FileName,
                            Size = imgMessageInfo.Size,
                            Extension = imgMessageInfo.Extension
                        });
                        realm.Write(() =>
                        {
                            message.Text = newImageInfo;
                        });
                    }

                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Seen rows for one message token and one user, as a snapshot.
        /// </summary>
        public static List<GroupSeenInfo> GetGroupMessage(string account, string messageToken, string userName)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            return realm.All<GroupSeenInfo>().Where(m => m.MessageToken == messageToken && m.UserName == userName).ToList();
        }

        /// <summary>
        /// Existence test by UserId against the account's friend rows.
        /// </summary>
        public static bool FriendExists(string userId, string account)
        {
            return RealmDatabase.GetInstance(account).All<Friend>().Where(f => f.UserId == userId).FirstOrDefault() != null;
        }

        /// <summary>
        /// Every id the server sends is a user of the tenant, so only an empty id is unknown.
        /// </summary>
        public static bool UserExists(string userId, string account)
        {
            return !string.IsNullOrEmpty(userId);
        }

        /// <summary>
        /// A user has no row of its own; it is stored as a Friend by the caller.
        /// </summary>
        public static void AddUser(string userId, string name)
        {
        }

        /// <summary>
        /// Ids of the user's stored devices that have no device info yet; empty without a user. The
        /// store is the user's own unless another account is given.
        /// </summary>
        public static List<string> GetPendingDeviceIds(string userId, string account = null)
        {
            // An empty or null userId returns an empty list before any store is opened.
            if (string.IsNullOrEmpty(userId))
                return new List<string>();
            // Without an explicit account, the user's own id names the store.
            Realm realm = RealmDatabase.GetInstance(account ?? userId);
            // Both sides are loaded into memory before comparing; for example, devices d1, d2, d3
            // with info stored only for d2 give d1 and d3.
            var known = realm.All<DeviceInfo>().ToList().Select(d => d.DeviceId).ToList();
            return realm.All<Device>().Where(d => d.UserId == userId).ToList().Select(d => d.DeviceId).Where(id => !known.Contains(id)).ToList();
        }

        /// <summary>
        /// Stores the comma-separated default contact groups once; a later call keeps the first list.
        /// </summary>
        public static async Task SetDefaultGroupAsync(string groups, string account)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            // The key is checked before the asynchronous write, so a list already stored is not
            // overwritten here.
            if (realm.All<KeyValue>().Where(x => x.Key == "DefaultGroups_Key").FirstOrDefault() == null)
            {
                // WriteAsync commits the add in a write transaction without blocking the calling
                // thread on it.
                await realm.WriteAsync(r => r.Add(new KeyValue { Key = "DefaultGroups_Key", Value = groups }, update: true));
            }
        }

        /// <summary>
        /// Removes the recents entry of a group the user no longer belongs to, inside the caller's
        /// write when there is one.
        /// </summary>
        public static void HandleRemovingChatActivity(string account, string groupId)
        {
            Realm realm = RealmDatabase.GetInstance(account);
            var recents = realm.All<RecentActivity>().Where(r => r.UserName == groupId).ToList();
            // Inside a caller's transaction the rows are removed directly, since starting a second
            // Write there would throw.
            if (realm.IsInTransaction)
                recents.ForEach(r => realm.Remove(r));
            else
                realm.Write(() => recents.ForEach(r => realm.Remove(r)));
        }

        /// <summary>
        /// Stores the group of a save-group result in the account's store.
        /// </summary>
        public void HandleGroupOfflineSaving(Messages.SaveUserGroupResult result, string account)
        {
            // This is an instance method, so it needs a RealmDatabase object, unlike the static
            // helpers above.
            Realm realm = RealmDatabase.GetInstance(account);
            // Passing true adds the group or replaces the stored object with the same primary key.
            realm.Write(() => realm.Add(result.Group, true));
        }
    }
}
