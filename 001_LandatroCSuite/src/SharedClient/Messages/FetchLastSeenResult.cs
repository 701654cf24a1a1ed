/*
 * Holds the result of a last-seen lookup: a user status, the last-seen time, an Errors value for
 * the outcome and the opponent user's id.
 */
using System;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class FetchLastSeenResult
    {
        public UserStatus Status { get; private set; }

        public DateTimeOffset LastSeenTime { get; private set; }

        public Errors Response { get; private set; }

        public string OpponentUser { get; private set; }

        /// <summary>
        /// Every argument is required and is assigned as given. LastSeenTime is a non-nullable
        /// DateTimeOffset, so a value must always be supplied.
        /// </summary>
        public FetchLastSeenResult(UserStatus status, DateTimeOffset lastSeenTime, Errors response, string opponentUser)
        {
            Status = status;
            LastSeenTime = lastSeenTime;
            Response = response;
            OpponentUser = opponentUser;
        }
    }
}
