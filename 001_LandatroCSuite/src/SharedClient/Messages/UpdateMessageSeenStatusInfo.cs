/*
 * Carries a friend id, a seen flag, and the delivered and seen times. Both times are non-nullable
 * DateTimeOffset values, so each must be supplied.
 */
using System;
namespace Landatro.CSuite.SharedClient.Messages
{
	public class UpdateMessageSeenStatusInfo
	{
		public string FriendId { get; private set; }

        public bool IsSeen { get; private set; }

        public DateTimeOffset DeliveredAt { get; private set; }

        public DateTimeOffset SeenAt { get; private set; }

        public UpdateMessageSeenStatusInfo(string friendId, bool isSeen,DateTimeOffset deliveredAt,DateTimeOffset seenAt)
		{
            FriendId = friendId;
            IsSeen = isSeen;
            DeliveredAt = deliveredAt;
            SeenAt = seenAt;
		}
	}
}
