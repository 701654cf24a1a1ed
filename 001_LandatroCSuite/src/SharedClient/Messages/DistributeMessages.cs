/*
 * Messages that move friend lists, recent activity, device records and plain signals between
 * actors. ReceivedFriends wraps one page of FriendV1 entries with the event id and AckType used to
 * acknowledge it, and exposes views derived from that page. RemoveDirtyRecents, SaveUserDevice and
 * RecentActivityList each carry one payload, while RemoteNotificationReceived and
 * SaveDefaultUserStatus carry none and offer a shared Instance.
 */
using System.Collections.Generic;
using Landatro.CSuite.Core.Entities;
using System.Collections.ObjectModel;
using Landatro.CSuite.SharedClient.Models;
using Akka.Actor;
using Landatro.CSuite.Core;
using DeviceInfo = Landatro.CSuite.Core.Entities.DeviceInfo;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class ReceivedFriends
    {
        public List<FriendV1> Items { get; private set; }
        public string EventId { get; private set; }
        /// <summary>
        /// AckType is a public field, so unlike the other members it can be changed after
        /// construction.
        /// </summary>
        public AckType AckType;

        /// <summary>
        /// Each batch is one whole page, acknowledged by its own event id.
        /// </summary>
        public List<FriendV1> Friends => Items;
        /// <summary>
        /// Yields 0 when Items is null; for example, a page built with a null list reports 0 rather
        /// than throwing.
        /// </summary>
        public int FriendCount => Items?.Count ?? 0;
        public bool PageEnd => true;
        /// <summary>
        /// Builds a new one-element list on every read, so changes to the returned list do not
        /// affect EventId.
        /// </summary>
        public List<string> EventIds => new List<string> { EventId };

        /// <summary>
        /// The account whose devices are checked for missing info; not set by the chat link.
        /// </summary>
        public string UserGoogleId { get; set; }

        public ReceivedFriends(string eventId,
         List<FriendV1> items, AckType ackType)
        {
            EventId = eventId;
            Items = items;
            AckType = ackType;
        }
    }
    public class RecentActivityList
    {
        public ObservableCollection<RecentActivity> Items { get; private set; }
        public RecentActivityList(ObservableCollection<RecentActivity> recentfriendsList)
        {
            Items = recentfriendsList;
        }
    }
    public class RemoteNotificationReceived
    {
        public RemoteNotificationReceived() { }

        public static RemoteNotificationReceived Instance = new RemoteNotificationReceived();
    }
    public class RemoveDirtyRecents
    {
        public string UserID { get; private set; }
        public RecentActivityType RecentAction { get; private set; }

        /// <summary>
        /// Returns the same value as UserID.
        /// </summary>
        public string UserName => UserID;

        public RemoveDirtyRecents(string userID, RecentActivityType recentAction)
        {
            UserID = userID;
            RecentAction = recentAction;
        }
    }
    public class SaveDefaultUserStatus
    {
        public SaveDefaultUserStatus() { }

        public static SaveDefaultUserStatus Instance = new SaveDefaultUserStatus();
    }
    public class SaveUserDevice
    {
        public DeviceInfo DeviceInfo { get; private set; }
        public string EventId { get; private set; }
        public SaveUserDevice(DeviceInfo deviceInfo, string eventId)
        {
            DeviceInfo = deviceInfo;
            EventId = eventId;
        }
    }


}
