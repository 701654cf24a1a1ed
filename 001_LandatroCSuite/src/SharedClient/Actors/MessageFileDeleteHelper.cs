using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// Removes the file a message carries, with its file record, from the active account.
    /// </summary>
    public static class MessageFileDeleteHelper
    {
        public static void DeleteFile(Message message)
        {
            RealmDatabase.DeleteFileItems(message, ActorSystemRefs.ActiveAccount);
        }
    }
}
