using Realms;

namespace Landatro.CSuite.SharedClient.Helpers
{
    /// <summary>
    /// The account stores, reached through ActorSystemRefs.DbIO; the same stores as
    /// RealmDatabase.GetInstance.
    /// </summary>
    public class DatabaseIO
    {
        public Realm GetInstance(string name)
        {
            return RealmDatabase.GetInstance(name);
        }

        public Realm get(string userId)
        {
            return GetInstance(userId);
        }
    }
}
