/*
 * Keeps one string value per unique string key in a Realm database.
 */
using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    public class KeyValue : RealmObject
    {
        [PrimaryKey]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
