/*
 * Names a user and a broadcast action type, with an optional list of participant ids.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class BroadcastAction
    {
        public string UserId { get; private set; }
        public BroadcastActionType Type { get; private set; }
        public List<string> ParticipantsIds { get; private set; }

        /// <summary>
        /// The participant list defaults to null when it is left out, so any handler must check for
        /// null before iterating it.
        /// </summary>
        public BroadcastAction(string _userId, BroadcastActionType _type, List<string> _participantsIds = null)
        {
            UserId = _userId;
            ParticipantsIds = _participantsIds;
            Type = _type;
        }
    }
}
