/*
 * Wraps a string-to-string dictionary, holding the caller's own instance, so its later changes
 * show through Items.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class Accounts
    {
        public Dictionary<string, string> Items { get; private set; }

        public Accounts(Dictionary<string, string> accounts)
        {
            Items = accounts;
        }
    }
}
