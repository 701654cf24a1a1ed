/*
 * Carries the Models.Message items to delete, keeping the caller's list reference as passed.
 */
using Landatro.CSuite.SharedClient.Models;

using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class DeleteMessages
    {
        public List<Models.Message> Messages { get; private set; }

        public DeleteMessages(List<Models.Message> messages)
        {
            Messages = messages;
        }
    }
}
