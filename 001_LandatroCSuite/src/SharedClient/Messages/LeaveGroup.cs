/*
 * Holds a request and its result for a user leaving a group. LeaveGroup names the group, the
 * leaving user and device, and whether that user is a group admin. LeaveGroupResult adds the
 * receiving device and an Errors outcome.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class LeaveGroup
    {
        public string GroupId { get; private set; }
        public string LeftByUserId { get; private set; }
        public string LeftByDeviceId { get; private set; }
        public bool IsGroupAdmin { get; private set; }

        /// <summary>
        /// isGroupAdmin defaults to false, so the caller must pass true explicitly when an admin
        /// leaves.
        /// </summary>
        public LeaveGroup(string groupID, string leftByUserId, string leftByDeviceId, bool isGroupAdmin = false)
        {
            GroupId = groupID;
            LeftByUserId = leftByUserId;
            LeftByDeviceId = leftByDeviceId;
            IsGroupAdmin = isGroupAdmin;
        }
    }

    public class LeaveGroupResult
    {
        public string GroupId { get; private set; }
        public string ReceiverDeviceId { get; private set; }
        public string LeftByUserId { get; private set; }
        public bool IsGroupAdmin { get; private set; }
        public Core.Requests.Errors Response { get; private set; }

        /// <summary>
        /// If only the outcome is given, leftByUserId defaults to an empty string rather than null,
        /// and isGroupAdmin defaults to false.
        /// </summary>
        public LeaveGroupResult(string groupID, string receiverDeviceId, Core.Requests.Errors response,
            string leftByUserId = "", bool isGroupAdmin = false)
        {
            GroupId = groupID;
            ReceiverDeviceId = receiverDeviceId;
            Response = response;
            LeftByUserId = leftByUserId;
            IsGroupAdmin = isGroupAdmin;
        }
    }
}
