/*
 * Realm record storing a byte array under a unique string key.
 */
using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    public class SharesHash : RealmObject
    {
        [PrimaryKey]
        public string Key { get; set; }

        public byte[] Value { get; set; }
    }
}
