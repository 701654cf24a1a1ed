using System.Collections.Generic;
using System.Linq;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Helpers
{
    public static class VaporMessageExtensions
    {
        /// <summary>
        /// The account's messages with a vapor time set (greater than zero) that is due at the
        /// given time, in the same seconds as EvaporateTime.
        /// </summary>
        public static List<Message> GetVaporMessages(this string accountId, long currentTimeSeconds)
        {
            var realm = RealmDatabase.GetInstance(accountId);
            return realm.All<Message>().Where(m => m.EvaporateTime > 0 && m.EvaporateTime <= currentTimeSeconds).ToList();
        }
    }
}
