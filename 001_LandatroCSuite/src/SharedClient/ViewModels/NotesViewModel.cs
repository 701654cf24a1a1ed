/*
 * Backs the notes list and acts as the hub the note editor reports to. It owns the NotesViewActor,
 * which is created in the constructor and told to load at once. It also holds the state that actor
 * works on: the list, selected note, action type, PIN and ids to delete. Each command writes its
 * argument to the matching member and then tells the actor a NotesViewActorCommands value, so the
 * member must be written before the tell. OnAppearing subscribes the actor to note updates and
 * loads again, and OnDisappearing unsubscribes it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
    public class NotesViewModel : BaseViewModel
    {
        /// <summary>
        /// A public field that NoteDetailedViewModel reads to choose between AddNote and UpdateNote
        /// when saving. Nothing in this class assigns it.
        /// </summary>
        public NoteActionType noteActionType;
        #region CanProgress
        private bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";
        public bool CanProgress
        {
            get { return canProgress; }
            set
            {
                // Notifies through the name constant, which must match the property name.
                Set(CanProgressPropertyName, ref canProgress, value);
            }
        }
        public string ProgressTo { get; set; }
        #endregion

        #region Notes List
        private ObservableCollection<NoteItem> notesList;
        public ObservableCollection<NoteItem> NotesList
        {
            get { return notesList; }
            set
            {
                Set(() => NotesList, ref notesList, value);
            }
        }
        #endregion

        #region Intialize NotesViewModel
        public NotesViewModel()
        {
            // Starts empty so bindings have a collection before the first load completes.
            notesList = new ObservableCollection<NoteItem>();
            // The actor receives this instance and runs on the synchronized dispatcher, so its
            // changes to the list run on the creating context.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new NotesViewActor(this))
                .WithDispatcher("akka.actor.synchronized-dispatcher"));
            // A load is requested here and again in OnAppearing, so the actor can receive
            // LoadStateData twice before the list first shows.
            Actor.Tell(NotesViewActorCommands.LoadStateData);
        }
        #endregion

        #region Add Notes Command
        private RelayCommand addNotesCommand;
        public RelayCommand AddNotesCommand
        {
            get
            {
                return addNotesCommand ??
                    (addNotesCommand = new RelayCommand(
                    () => { ExecuteAddNotesCommand(); }));
            }
        }
        private void ExecuteAddNotesCommand()
        {
            // Only the command is sent; no note or action type is set here before OpenNewNote.
            Actor.Tell(NotesViewActorCommands.OpenNewNote);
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

        /// <summary>
        /// A public field rather than a notifying property. It is filled by
        /// ExecuteDeleteNoteItemCommand here and in NoteDetailedViewModel before DeleteNote is
        /// sent.
        /// </summary>
        public List<string> DeletingNotesList;
        public void ExecuteDeleteNoteItemCommand(List<string> deleteNotes)
        {
            // The caller's list is kept by reference, so changing it after the call also changes
            // what the actor sees.
            DeletingNotesList = deleteNotes;
            Actor.Tell(NotesViewActorCommands.DeleteNote);
        }
        #endregion

        #region Selected Notes Command

        #region Selected NoteItem
        private NoteItem selectedNoteItem;

        public NoteItem SelectedNoteItem
        {
            get { return selectedNoteItem; }
            set
            {
                Set(() => SelectedNoteItem, ref selectedNoteItem, value);
            }
        }
        #endregion
        private RelayCommand<NoteItem> selectedNoteItemCommand;
        /// <summary>
        /// Bindings must use this exact property name to reach the selection command.
        /// </summary>
        public RelayCommand<NoteItem> SelectedtNoteItemCommand
        {
            get
            {
                return selectedNoteItemCommand ??
                    (selectedNoteItemCommand = new RelayCommand<NoteItem>(
                    (NoteItem selectedNoteItem) => { ExecuteSelectedNoteItemCommand(selectedNoteItem); }));
            }
        }
        private void ExecuteSelectedNoteItemCommand(NoteItem selectedNoteItem)
        {
            // Set through the property, so bound views are notified before OpenExistingNote is
            // queued.
            SelectedNoteItem = selectedNoteItem;
            Actor.Tell(NotesViewActorCommands.OpenExistingNote);
        }
        #endregion
        #region Cancel Note Command
        private RelayCommand cancelNoteCommand;
        public RelayCommand CancelNoteCommand
        {
            get
            {
                return cancelNoteCommand ??
                    (cancelNoteCommand = new RelayCommand(
                    () => { ExecuteCancelNoteCommand(); }));
            }
        }
        private void ExecuteCancelNoteCommand()
        {

        }
        #endregion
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

        #region Selected Unlock Notes Command
        #region UNock Notes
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
            // The note to unlock is stored first, so it is in place when UnlockNote is processed.
            SelectedNoteItem = selectedNoteItem;
            Actor.Tell(NotesViewActorCommands.UnlockNote);
        }
        #endregion
        #endregion

        #region Selected Lock Notes Command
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
            // Stores only the PIN, and SelectedNoteItem keeps whatever value it already had when
            // LockNote is sent.
            NotePin = notePin;
            Actor.Tell(NotesViewActorCommands.LockNote);
        }
        #endregion
        #endregion

        #region Notes Detailed Window Actions

        #region Notes View Model
        /// <summary>
        /// A public field for the editor view model that nothing in this class assigns or reads.
        /// </summary>
        public NoteDetailedViewModel ChildNotesViewModel;
        #endregion
        #endregion

        #endregion
        public override void OnAppearing()
        {
            // Subscribes before loading, so note changes after the load request also reach the
            // actor.
            ActorSystemRefs.AccountManager.Tell(new SubscribeToNotes(Actor));
            Actor.Tell(NotesViewActorCommands.LoadStateData);
            base.OnAppearing();
        }
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Stops note updates to the actor after the base handling has run.
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromNotes(Actor));
        }
    }
}
