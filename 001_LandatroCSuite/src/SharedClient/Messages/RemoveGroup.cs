/*
 * Holds a request and its result for removing a group. RemoveGroup records who asked, from which
 * device and for which group. RemoveGroupResult reports the outcome to a receiving device.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;
    using Landatro.CSuite.Core.Requests;

    public class RemoveGroup
    {
        public string RequestedUserId { get; private set; }
        public string RequestUserDeviceId { get; private set; }
        public string GroupId { get; private set; }

        public RemoveGroup(string userID, string deviceId, string groupID)
        {
            RequestedUserId = userID;
            RequestUserDeviceId = deviceId;
            GroupId = groupID;
        }
    }

    public class RemoveGroupResult
    {
        public string GroupId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public Errors Response { get; private set; }

        /// <summary>
        /// The participants removed with the group, filled in when it is removed locally.
        /// </summary>
        public List<string> FriendIds { get; set; }

        /// <summary>
        /// The constructor does not set FriendIds, so it stays null until assigned afterwards.
        /// GroupId and ReceiverDeviceId also remain publicly settable, while Response is fixed.
        /// </summary>
        public RemoveGroupResult(string groupID, string receiverdeviceID, Errors response)
        {
            this.GroupId = groupID;
            this.ReceiverDeviceId = receiverdeviceID;
            this.Response = response;
        }
    }
}
