/*
 * Carries the Models.Message items to tag, holding the list the caller passed.
 */
using Landatro.CSuite.SharedClient.Models;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class TagMessages
    {
        public List<Models.Message> Messages { get; private set; }

        public TagMessages(List<Models.Message> messages)
        {
            Messages = messages;
        }
    }
}
