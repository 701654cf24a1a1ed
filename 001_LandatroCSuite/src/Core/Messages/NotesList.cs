/*
 * Wraps an observable collection of NoteItem entries in a message object, storing the given
 * collection in Items.
 */
using Landatro.CSuite.SharedClient.Models;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.Core.Messages
{
    public class NotesList
    {
        public ObservableCollection<NoteItem> Items { get; private set; }
        public NotesList(ObservableCollection<NoteItem> notesList)
        {
            Items = notesList;
        }
    }
}
