/*
 * Actor that drives a NotesViewModel. It loads notes newest-modified first and opens the detail
 * page for new or existing notes. For add, update, lock, unlock and delete it sends a request to
 * AccountManager, then sets ProgressTo and CanProgress. Add and update set these flags on
 * ChildNotesViewModel, while delete, lock and unlock set them on the parent view model.
 * NotesUpdated messages cause a reload through the actor's own mailbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Realms;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class NotesViewActor : ReceiveActor
    {
        private readonly NotesViewModel _viewModel;
        private Realm realm;

        public NotesViewActor(NotesViewModel viewModel)
        {
            _viewModel = viewModel;
            realm = RealmDatabase.GetInstance(ActorSystemRefs.ActiveAccount);
            Ready();
        }

        private void Ready()
        {
            // A note saved by any screen reloads the list.
            Receive<NotesUpdated>(message => Self.Tell(NotesViewActorCommands.LoadStateData));
            Receive<NotesViewActorCommands>((command) =>
            {
                switch (command)
                {
                    case NotesViewActorCommands.LoadStateData:
                        var noteItems = RealmDatabase.GetNotesItems(ActorSystemRefs.ActiveAccount);
                        // Sorts descending by ModifiedDate, so notes modified at times 3 and 5 are
                        // listed 5 first, then 3.
                        _viewModel.NotesList = new System.Collections.ObjectModel.ObservableCollection<NoteItem>(noteItems.ToList().OrderByDescending(f => f.ModifiedDate));
                        break;

                    case NotesViewActorCommands.OpenNewNote:
                        // Both open cases navigate the same way with the view model as argument;
                        // any difference comes from the view model state set beforehand.
                        ActorSystemRefs.Navigation.NavigateTo("NotesDetailedPage", new object[] { _viewModel }, NavigationType.None);
                        break;

                    case NotesViewActorCommands.OpenExistingNote:
                        ActorSystemRefs.Navigation.NavigateTo("NotesDetailedPage", new object[] { _viewModel }, NavigationType.None);
                        break;

                    case NotesViewActorCommands.AddNote:
                        // A new GUID is assigned before saving, so each AddNote gives the selected
                        // item a fresh id even if it already had one.
                        _viewModel.SelectedNoteItem.NoteId = Guid.NewGuid().ToString();
                        // The pin argument is empty for every action except LockNote, which passes
                        // NotePin.
                        ActorSystemRefs.AccountManager.Tell(new SaveNoteItem(_viewModel.SelectedNoteItem, NoteActionType.Add, ""));
                        // The flags are set right after Tell, which does not wait, so they mark a
                        // sent request rather than a finished save.
                        _viewModel.ChildNotesViewModel.ProgressTo = "SaveNoteItem";
                        _viewModel.ChildNotesViewModel.CanProgress = true;
                        break;

                    case NotesViewActorCommands.UpdateNote:
                        ActorSystemRefs.AccountManager.Tell(new SaveNoteItem(_viewModel.SelectedNoteItem, NoteActionType.Update, ""));
                        _viewModel.ChildNotesViewModel.ProgressTo = "UpdateNoteItem";
                        _viewModel.ChildNotesViewModel.CanProgress = true;
                        break;

                    case NotesViewActorCommands.DeleteNote:
                        // The delete request goes out before local removal, and ids with no
                        // matching note in NotesList are skipped.
                        ActorSystemRefs.AccountManager.Tell(new DeleteNotes(_viewModel.DeletingNotesList));
                        foreach (var noteId in _viewModel.DeletingNotesList)
                        {
                            var item = _viewModel.NotesList.FirstOrDefault(x => x.NoteId == noteId);
                            if (item != null)
                            {
                                _viewModel.NotesList.Remove(item);
                            }
                        }
                        _viewModel.ProgressTo = "DeleteNoteItem";
                        _viewModel.CanProgress = true;
                        break;

                    case NotesViewActorCommands.UnlockNote:
                        ActorSystemRefs.AccountManager.Tell(new SaveNoteItem(_viewModel.SelectedNoteItem, NoteActionType.UnlockNote, ""));
                        _viewModel.ProgressTo = "UnlockedNoteItem";
                        _viewModel.CanProgress = true;
                        break;

                    case NotesViewActorCommands.LockNote:
                        ActorSystemRefs.AccountManager.Tell(new SaveNoteItem(_viewModel.SelectedNoteItem, NoteActionType.LockNote, _viewModel.NotePin));
                        _viewModel.ProgressTo = "LockedNoteItem";
                        _viewModel.CanProgress = true;
                        break;
                }
            });
        }
    }


}
