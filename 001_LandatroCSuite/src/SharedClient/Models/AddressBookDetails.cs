/*
 * A contact name together with a list of its contact numbers.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Models
{
    public class AddressBookDetails
    {
        public string Name { get; set; }
        public List<string> contactNumbers { get; set; }
    }
}
