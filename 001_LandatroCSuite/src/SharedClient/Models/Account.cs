using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// One signed-in account, stored in the shared "landatrocs" realm; Id is the user id.
    /// </summary>
    public class Account : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
