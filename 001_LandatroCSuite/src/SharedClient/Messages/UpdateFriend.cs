/*
 * Carries one friend change: the FriendActionType, the FriendV1 record, and the event id and
 * AckType used to acknowledge it.
 */
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Messages
{
  public  class UpdateFriend
    {
        public FriendActionType ActionType { get; private set; }
        public FriendV1 Friend { get; private set; }
        public string EventId { get; private set; }

        public AckType AckType;

        /// <summary>
        /// True only for FriendActionType.Add; every other action type yields false.
        /// </summary>
        public bool IsCreate => ActionType == FriendActionType.Add;
        public UpdateFriend(FriendActionType actionType, FriendV1 friend, string eventId, AckType ackType)
        {
            ActionType = actionType;
            Friend = friend;
            EventId = eventId;
            AckType = ackType;
        }
    }
}
