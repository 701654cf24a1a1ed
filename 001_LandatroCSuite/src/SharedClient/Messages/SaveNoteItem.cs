using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Class to handle SaveNotesItem actions
    /// </summary>
    public class SaveNoteItem
    {
        /// <summary>
        /// Gets NoteItem
        /// </summary>
        public NoteItem NoteItem { get; private set; }
        /// <summary>
        /// Gets note action type
        /// </summary>
        public NoteActionType type { get; private set; }

        /// <summary>
        /// Gets notePin
        /// </summary>
        public string notePin { get; private set; }

        /// <summary>
        /// Pin defaults to an empty string, not null, when the note has none.
        /// </summary>
        public SaveNoteItem(NoteItem noteItem, NoteActionType Type, string pin = "")
        {
            NoteItem = noteItem;
            // Which action the handler performs depends on this type, not on the state of the
            // note.
            type = Type;
            notePin = pin;
        }
    }
}
