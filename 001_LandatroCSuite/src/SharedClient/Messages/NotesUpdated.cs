namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Class to notify notes updates
    /// </summary>
    public class NotesUpdated
    {
        /// <summary>
        /// Gets NoteId
        /// </summary>
        public string NoteId { get; private set; }
        /// <summary>
        /// Gets NoteActionType
        /// </summary>
        public NoteActionType Type { get; private set; }

        /// <summary>
        /// Carries only the note id, so subscribers must load the note themselves to see its new
        /// contents.
        /// </summary>
        public NotesUpdated(string noteId, NoteActionType type)
        {
            NoteId = noteId;
            Type = type;
        }
    }
}
