/*
 * Carries one recent-activity entry to be saved: who it concerns, the text shown, its kind, its
 * time and whether a message was incoming. Every property has a public setter.
 */
using System;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SaveRecents
    {
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Message { get; set; }
        public RecentActivityType RecentItemType { get; set; }
        public MessageType MessageType { get; set; }
        /// <summary>
        /// The constructor does not set CallItemType, so it stays at the enum's default value
        /// unless assigned afterwards.
        /// </summary>
        public CallType CallItemType { get; set; }
        public DateTimeOffset ItemLastmodifiedTime { get; set; }
        public bool IsIncomingMessage { get; set; }

        /// <summary>
        /// isIncomingMsg defaults to false and msgType to MessageType.Normal.
        /// </summary>
        public SaveRecents(string username, string displayName, string message, RecentActivityType recentType, DateTimeOffset lastModified , bool isIncomingMsg= false, MessageType msgType=MessageType.Normal)
        {
            UserName = username;
            DisplayName = displayName;
            Message = message;
            RecentItemType = recentType;
            MessageType = msgType;
            ItemLastmodifiedTime = lastModified;
            IsIncomingMessage = isIncomingMsg;
        }
    }
}
