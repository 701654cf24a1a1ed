/*
 * Carries recent-activity entries to delete; UniqueId reads the first entry's user name and is
 * null when the list is null or empty.
 */
using Landatro.CSuite.SharedClient.Models;
using System.Collections.Generic;
using System.Linq;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class DeleteRecents
    {
        public List<RecentActivity> Messages { get; private set; }

        /// <summary>
        /// The user name of the first entry.
        /// </summary>
        public string UniqueId => Messages?.FirstOrDefault()?.UserName;

        public DeleteRecents(List<RecentActivity> messages)
        {
            Messages = messages;
        }
    }
}
