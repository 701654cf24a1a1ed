using Landatro.CSuite.SharedClient.Models;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Holds the caller's list of recent items to delete.
    /// </summary>
    public class DeleteRecents
    {
        public List<RecentActivity> Messages { get; private set; }

        public DeleteRecents(List<RecentActivity> messages)
        {
            Messages = messages;
        }
    }
}
