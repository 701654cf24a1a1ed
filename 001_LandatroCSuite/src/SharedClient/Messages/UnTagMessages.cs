/*
 * Carries the Models.Message items to untag, storing the passed list without a copy.
 */
using Landatro.CSuite.SharedClient.Models;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UnTagMessages
    {
        public List<Models.Message> Messages { get; private set; }

        public UnTagMessages(List<Models.Message> messages)
        {
            Messages = messages;
        }
    }
}
