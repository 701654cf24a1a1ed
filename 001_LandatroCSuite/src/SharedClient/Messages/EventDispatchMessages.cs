/*
 * Acknowledgement messages that each carry a list of event ids, with one type for each kind of
 * event acknowledged: admin, server, received friend pages and group changes.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendAdminEventAck
    {
        public List<string> EventIds { get; private set; }
        public SendAdminEventAck(List<string> eventIds)
        {
            EventIds = eventIds;

        }

    }
    public class SendServerEventAck
    {
        public List<string> EventIds { get; private set; }
        public SendServerEventAck(List<string> eventIds)
        {
            EventIds = eventIds;

        }


    }

    public class SendFriendsReceivedPageAck
    {
        public List<string> EventIds { get; private set; }
        public SendFriendsReceivedPageAck(List<string> eventIds)
        {
            EventIds = eventIds;

        }


    }

    public class SendGroupChangedEventAck
    {
        /// <summary>
        /// Unlike the other three acknowledgement types, EventIds here has a public setter, so the
        /// list can be replaced after construction.
        /// </summary>
        public List<string> EventIds { get; set; }
        public SendGroupChangedEventAck(List<string> eventIds)
        {
            EventIds = eventIds;

        }
    }
}
