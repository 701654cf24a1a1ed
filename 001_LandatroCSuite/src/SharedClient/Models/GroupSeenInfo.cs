/*
 * Stores, as a Realm object, one user's delivery and seen times and status for a message in a
 * group, along with group and user names.
 */
using System;
using Realms;
using Newtonsoft.Json;

namespace Landatro.CSuite.SharedClient.Models
{
    [Realms.Preserve(AllMembers = true, Conditional = false)]
    public class GroupSeenInfo : RealmObject
    {
        [WovenProperty]
        [Realms.Preserve]
        public string MessageToken { get; set; }

        [WovenProperty]
        [Realms.Preserve]
        public string GroupName { get; set; }

        [WovenProperty]
        [Realms.Preserve]
        public string UserName { get; set; }

        [WovenProperty]
        [Realms.Preserve]
        public string DisplayName { get; set; }

        [WovenProperty]
        [Realms.Preserve]
        public DateTimeOffset DeliveredStatusTime { get; set; }

        [Realms.Preserve]
        [Realms.WovenProperty]
        public DateTimeOffset SeenStatusTime { get; set; }

        /// <summary>
        /// Realm stores the status as an indexed int; MessageDelivereStatus casts to and from
        /// MessageStatus without a range check, so an int with no matching member yields an unnamed
        /// enum value.
        /// </summary>
        [WovenProperty, Realms.Preserve, Indexed]
        public int _messageDelivereStatus { get; set; }
        public MessageStatus MessageDelivereStatus
        {
            get { return (MessageStatus)_messageDelivereStatus; }
            set { _messageDelivereStatus = (int)value; }
        }

        /// <summary>
        /// Realm needs a public parameterless constructor to create instances, and Preserve keeps
        /// the linker from stripping it.
        /// </summary>
        [Preserve]
        public GroupSeenInfo() { }
    }
}
