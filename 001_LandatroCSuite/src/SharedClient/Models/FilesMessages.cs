/*
 * Realm record pairing a message token with an integer file id and a file track id, linking one
 * message to one file.
 */
using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    [Preserve(AllMembers = true)]
    public class FilesMessages : RealmObject
    {
        [Realms.Preserve]
        public string MessageToken { get; set; }

        [Realms.Preserve]
        public int FileID { get; set; }

        [Realms.Preserve]
        public string FileTrackId { get; set; }

        [Preserve]
        public FilesMessages() { }
    }
}
