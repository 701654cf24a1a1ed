/*
 * Backs the note editor, holding the title, content, modified date, selected note and PIN shown
 * there. It does no work of its own: each command writes its argument into parentViewModel and
 * tells that parent's actor which notes command to run. Save chooses AddNote or UpdateNote from
 * the parent's noteActionType, and delete, unlock and lock copy their data into the parent before
 * sending. Every command dereferences parentViewModel, so it must be assigned before any command
 * runs.
 */
using System;
using System.Collections.Generic;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Helpers;
using GalaSoft.MvvmLight.Command;
using Realms;
using Akka.Actor;
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class NoteDetailedViewModel : BaseViewModel
    {
        #region Properties

        private bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";
        public bool CanProgress
        {
            get { return canProgress; }
            set
            {
                // Raises the change through the name constant, which has to stay equal to the
                // property name for bindings to update.
                Set(CanProgressPropertyName, ref canProgress, value);
            }
        }
        public string ProgressTo { get; set; }

        /// <summary>
        /// A public field rather than a notifying property, so replacing it raises no change event.
        /// </summary>
        public NotesViewModel parentViewModel;

        string notesTitle = string.Empty;
        public string NotesTitle
        {
            get
            {
                return notesTitle;
            }
            set
            {
                // Input is trimmed before storing, so "  Hi " is kept as "Hi". A null value throws
                // here, because Trim is called on it.
                value = value.Trim();
                Set(() => NotesTitle, ref notesTitle, value);
            }
        }

        string notesContent = string.Empty;
        public string NotesContent
        {
            get
            {
                return notesContent;
            }
            set
            {
                // Trimmed like the title, which also strips leading and trailing blank lines from
                // the body.
                value = value.Trim();
                Set(() => NotesContent, ref notesContent, value);
            }
        }

        private DateTime notesModifiedDate;
        public DateTime NotesModifiedDate
        {
            get
            {
                return notesModifiedDate;
            }
            set
            {
                value = value;
                Set(() => NotesModifiedDate, ref notesModifiedDate, value);

            }
        }
        #endregion

        #region Intialize NoteDetailedViewModel
        public NoteDetailedViewModel()
        {

        }
        #endregion
        #region Add & Update Notes
        private RelayCommand<NoteItem> saveNoteItemCommand;
        public RelayCommand<NoteItem> SaveNoteItemCommand
        {
            get
            {
                return saveNoteItemCommand ??
                    (saveNoteItemCommand = new RelayCommand<NoteItem>(
                    (NoteItem saveNoteItem) => { ExecuteSaveNoteItemCommand(saveNoteItem); }));
            }
        }

        private void ExecuteSaveNoteItemCommand(NoteItem noteItem)
        {
            // Stored on the parent before the tell, so it is already set when the parent's actor
            // handles AddNote or UpdateNote.
            parentViewModel.SelectedNoteItem = noteItem;
            // The parent's noteActionType decides the message, so the same save command either
            // creates or updates a note.
            switch (parentViewModel.noteActionType)
            {
                case NoteActionType.Add:
                    parentViewModel.Actor.Tell(NotesViewActorCommands.AddNote);
                    break;
                case NoteActionType.Update:
                    parentViewModel.Actor.Tell(NotesViewActorCommands.UpdateNote);
                    break;
                // Any other action type sends nothing, although the parent's selected note has
                // already been replaced.
                default:
                    break;
            }
        }
        #endregion

        #region Delete Note Command
        private RelayCommand<List<string>> deleteNoteItemCommand;

        public RelayCommand<List<string>> DeleteNoteItemCommand
        {
            get
            {
                return deleteNoteItemCommand ??
                    (deleteNoteItemCommand = new RelayCommand<List<string>>(
                    (List<string> deleteNotes) => { ExecuteDeleteNoteItemCommand(deleteNotes); }));
            }
        }

        public void ExecuteDeleteNoteItemCommand(List<string> deleteNotes)
        {
            // The id list is handed over by reference and set before DeleteNote is sent.
            parentViewModel.DeletingNotesList = deleteNotes;
            parentViewModel.Actor.Tell(NotesViewActorCommands.DeleteNote);
        }

        #endregion

        #region Selected Notes Command

        private NoteItem selectedNoteItem;

        public NoteItem SelectedNoteItem
        {
            get { return selectedNoteItem; }
            set
            {
                Set(() => SelectedNoteItem, ref selectedNoteItem, value);
            }
        }

        #region Notes PIN

        private string notePin;
        public string NotePin
        {
            get
            {
                return notePin;
            }
            set
            {
                Set(() => NotePin, ref notePin, value);
            }
        }

        #region Unlock Notes Command
        private RelayCommand<NoteItem> unlockNoteCommand;

        public RelayCommand<NoteItem> UnlockNoteCommand
        {
            get
            {
                return unlockNoteCommand ??
                    (unlockNoteCommand = new RelayCommand<NoteItem>(
                    (NoteItem selectedNoteItem) => { ExecuteUnlockNoteCommand(selectedNoteItem); }));
            }
        }
        private void ExecuteUnlockNoteCommand(NoteItem selectedNoteItem)
        {
            // Sets the selection both here and on the parent so the editor and the list agree
            // before UnlockNote is sent.
            SelectedNoteItem = selectedNoteItem;
            parentViewModel.SelectedNoteItem = selectedNoteItem;
            parentViewModel.Actor.Tell(NotesViewActorCommands.UnlockNote);
        }
        #endregion
        #region Lock Notes Command
        private RelayCommand<string> lockNoteCommand;

        public RelayCommand<string> LockNoteCommand
        {
            get
            {
                return lockNoteCommand ??
                    (lockNoteCommand = new RelayCommand<string>(
                    (string notePin) => { ExecuteLockNoteCommand(notePin); }));
            }
        }
        private void ExecuteLockNoteCommand(string notePin)
        {
            // The PIN is copied to the parent because the parent's actor receives LockNote, and
            // the editor keeps its own copy for binding.
            NotePin = notePin;
            parentViewModel.NotePin = notePin;
            parentViewModel.Actor.Tell(NotesViewActorCommands.LockNote);
        }
        #endregion
        #endregion
        #endregion

        public override void OnAppearing()
        {
            // This uses this instance's own Actor, which the constructor never sets. The
            // subscription is sent only when a value has been assigned elsewhere.
            if (Actor != null)
                ActorSystemRefs.AccountManager.Tell(new SubscribeToNotes(Actor));
            base.OnAppearing();

        }

        public override void OnDisappearing()
        {
            // Runs the base first and then unsubscribes, the reverse of the order in OnAppearing.
            base.OnDisappearing();
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromNotes(Actor));
        }
    }
}
