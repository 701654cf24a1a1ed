/*
 * A Realm object linking a voice call sid to a recipient id. Both string properties are woven, and
 * the preserved parameterless constructor lets Realm build instances.
 */
using Realms;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
namespace Landatro.CSuite.SharedClient.Models
{
    [Realms.Preserve(AllMembers = true, Conditional = false)]
    public class Recipent : RealmObject
    {
        [Realms.Preserve]
        [WovenProperty]
        public string VoiceCallSid { get; set; }

        [WovenProperty]
        [Realms.Preserve]
        public string RecipentId { get; set; }
        [Preserve]
        public Recipent() { }
    }
}
