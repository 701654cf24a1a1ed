/*
 * Holds another user's status message with its event id, creation time and user id, and exposes
 * several derived members.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    using System;

    public class OpponentUserStatus
    {
        public string _EventId { get; private set; }
        public DateTimeOffset _CreatedAt { get; private set; }
        public string _UserStatusMessage { get; private set; }
        public string _UserId { get; private set; }
        /// <summary>
        /// InboxId returns _UserId and _StatusType is fixed at 0. _DateCreated and _DateEdited both
        /// return _CreatedAt lifted to a nullable, so neither of them is ever null.
        /// </summary>
        public string InboxId => _UserId;
        public int _StatusType => 0;
        public DateTimeOffset? _DateCreated => _CreatedAt;
        public DateTimeOffset? _DateEdited => _CreatedAt;

        public OpponentUserStatus(string EventId, string UserStatusMessage, DateTimeOffset createdAt, string userID)
        {
            _EventId = EventId;
            _UserStatusMessage = UserStatusMessage;
            _UserId = userID;
            _CreatedAt = createdAt;
        }
    }

}
