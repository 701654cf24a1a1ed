/*
 * Holds the list of file-track entries and a track id for one view. Building the view model
 * creates a FileTrackViewActor on the synchronized dispatcher, passes it this view model, and
 * tells it LoadStateData at once. While the view is shown, the actor is subscribed to file-track
 * updates through the account manager. When the view goes away, it is unsubscribed.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Models;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Actors;

    public class FileTrackViewModel : BaseViewModel
    {
        private ObservableCollection<FileTrack> fileTrackList;
        private string _fileTrackId;
        public ObservableCollection<FileTrack> FileTrackList
        {
            get { return fileTrackList; }
            set { this.Set(ref this.fileTrackList, value); }
        }
        public string FileTrackId
        {
            get { return _fileTrackId; }
            set { this.Set(ref this._fileTrackId, value); }
        }

        public FileTrackViewModel()
        {
            fileTrackList = new ObservableCollection<FileTrack>();
            // The actor gets a reference to this view model so it can write to it. The
            // synchronized dispatcher runs the actor on the synchronization context that is
            // current when the actor is created.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new FileTrackViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(FileTrackViewActorCommands.LoadStateData);
        }
        
        public override void OnAppearing()
        {
            base.OnAppearing();
            ActorSystemRefs.AccountManager.Tell(new SubscribeToFileTrack(Actor));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromFileTrack(Actor));
        }
    }
}
