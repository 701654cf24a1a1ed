using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Class to handle notes delete actions
    /// </summary>
    public class DeleteNotes
    {
        /// <summary>
        /// Gets notes list
        /// </summary>
        public List<string> NotesList { get; private set; }


        /// <summary>
        /// The list is kept by reference, not copied, so changing it after sending changes what the
        /// handler sees.
        /// </summary>
        public DeleteNotes(List<string> notesList)
        {
            NotesList = notesList;
        }
    }
}
