/*
 * Lists notes through NotesViewModel and sends opening, adding and deleting through its commands.
 * Before opening or adding, the fragment sets noteActionType on the view model, and that step must
 * come first. The dashboard's "New Note" reaches the fragment through a Util event. Like the view
 * model's PropertyChanged, it is hooked in OnResume and unhooked in OnPause, so only the visible
 * tab reacts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The dashboard's NOTES tab: the notes, last changed first. A tap opens the note, the
    /// dashboard's "New Note" opens an empty one, a long press offers to delete the note.
    /// </summary>
    public class NotesFragment : BaseFragment
    {
        NotesViewModel viewModel = new NotesViewModel();
        TextListAdapter<NoteItem> adapter;
        ListView notesListView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_notes_view, container, false);
            notesListView = view.FindViewById<ListView>(Resource.Id.noteslist);
            // Each row shows only the note's name.
            adapter = new TextListAdapter<NoteItem>(Activity, viewModel.NotesList, note => note.Name);
            notesListView.Adapter = adapter;
            notesListView.ItemClick += NotesListView_ItemClick;
            notesListView.ItemLongClick += NotesListView_ItemLongClick;
            return view;
        }

        /// <summary>
        /// The note screen reads noteActionType to tell a new note from an existing one.
        /// </summary>
        private void NotesListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            viewModel.noteActionType = NoteActionType.Update;
            // The tapped note is passed whole; the command receives the item, not its id.
            viewModel.SelectedtNoteItemCommand.Execute(adapter[e.Position]);
        }

        private void Util_RMNewNoteClicked()
        {
            viewModel.noteActionType = NoteActionType.Add;
            // No note is passed, as the new one starts empty.
            viewModel.AddNotesCommand.Execute(null);
        }

        private void NotesListView_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var note = adapter[e.Position];
            // The captured note's id is sent as a one-item list, which is the form the delete
            // command takes.
            new Android.App.AlertDialog.Builder(Activity)
                .SetMessage(GetString(Resource.String.delete) + " " + note.Name + "?")
                .SetPositiveButton(GetString(Resource.String.alert_ok), (senderAlert, args) => viewModel.DeleteNoteItemCommand.Execute(new List<string> { note.NoteId }))
                .SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) => { })
                .Create()
                .Show();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Removing before adding keeps exactly one subscription, however many times the
            // fragment resumes.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            Util.RMNewNoteClicked -= Util_RMNewNoteClicked;
            Util.RMNewNoteClicked += Util_RMNewNoteClicked;
            viewModel.OnAppearing();
        }

        public override void OnPause()
        {
            base.OnPause();
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            Util.RMNewNoteClicked -= Util_RMNewNoteClicked;
            viewModel.OnDisappearing();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NotesViewModel.NotesList))
            {
                // The adapter is pointed at the list again on the UI thread, since the change may
                // be raised on another thread.
                Activity.RunOnUiThread(() => adapter.Items = viewModel.NotesList);
            }
        }
    }
}
