/*
 * Realm-stored note record, unique by NoteId, holding the note's name and text, file path, image
 * position, pin and creation and change times.
 */
using System;
using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    public class NoteItem : RealmObject
    {
        [PrimaryKey]
        public string NoteId { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Realm does not store Size, so its value lives only on the in-memory object and is not
        /// kept with the record.
        /// </summary>
        [Ignored]
        public double Size { get; set; }
        public DateTimeOffset CreatedDate { get; set; }
        public DateTimeOffset ModifiedDate { get; set; }
        public string FilePath { get; set; }
        public int ImageIndexPosition { get; set; }
        public string Pin { get; set; }
    }
}
