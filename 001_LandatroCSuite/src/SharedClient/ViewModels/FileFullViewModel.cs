/*
 * Backs the full-screen file view. It holds the message list, file track data and current file
 * item as bindable properties. Each command first records its argument on this instance and then
 * sends a bare command to FileFullViewActor. The actor therefore has to read Selectedmessage or
 * FileTrackData from here, which makes the write-then-tell order important.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class FileFullViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the argument for the forward and delete actions, because the commands sent to the
        /// actor carry no message of their own.
        /// </summary>
        public Message Selectedmessage;

        private ObservableCollection<Message> filesList;
        public ObservableCollection<Message> FilesList
        {
            get
            {
                return filesList;
            }
            set
            {
                // Set raises PropertyChanged only when the new reference differs from the current
                // one.
                Set(() => FilesList, ref filesList, value);
            }
        }

        private string[] fileTrackData;
        public string[] FileTrackData
        {
            get
            {
                return fileTrackData;
            }
            set
            {
                Set(() => FileTrackData, ref fileTrackData, value);
            }
        }

        private FileItem fileItem;
        public FileItem FileItem
        {
            get
            {
                return fileItem;
            }
            set
            {
                Set(() => FileItem, ref fileItem, value);
            }
        }

        public FileFullViewModel()
        {
            // Starts as an empty collection, set on the field so no notification is raised during
            // construction.
            filesList = new ObservableCollection<Message>();

            // The synchronized dispatcher keeps the actor on the creating thread's synchronization
            // context, so it can modify these bound collections.
            Actor = ActorSystemRefs.System.ActorOf(
               Props
               .Create(() => new FileFullViewActor(this))
                    .WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Loading happens asynchronously; FilesList stays empty until the actor fills it.
            Actor.Tell(FileFullViewActorCommands.LoadStateData);
        }

        private RelayCommand<Message> forwardFileCommand;
        public RelayCommand<Message> ForwardFileCommand
        {
            get
            {
                return forwardFileCommand
                        ?? (forwardFileCommand = new RelayCommand<Message>(
                            (msg) =>
                            {
                                ExecuteForwardFileCommand(msg);
                            }));
            }
        }

        private void ExecuteForwardFileCommand(Message msg)
        {
            // No null check here, unlike delete; a null message is stored and the forward command
            // is still sent.
            Selectedmessage = msg;

            Actor.Tell(FileFullViewActorCommands.ForwardFile);
        }

        private RelayCommand<Message> deleteMsgsCommand;
        public RelayCommand<Message> DeleteMessageCommand
        {
            get
            {
                return deleteMsgsCommand ?? (deleteMsgsCommand = new RelayCommand<Message>(
                           (deletemsg) =>
                           {
                               ExecutedeleteMsgsCommand(deletemsg);
                           }));
            }
        }

        private void ExecutedeleteMsgsCommand(Message deleteMsg)
        {
            // A null message sends nothing to the actor.
            if (deleteMsg != null)
            {
                Selectedmessage = deleteMsg;
                Actor.Tell(FileFullViewActorCommands.DeleteFile);
            }
        }

        private RelayCommand<string[]> sendFileTrackInfoCommand;
        public RelayCommand<string[]> SendFileTrackInfoCommand
        {
            get
            {
                return sendFileTrackInfoCommand
                        ?? (sendFileTrackInfoCommand = new RelayCommand<string[]>(
                            (data) =>
                            {
                                ExecutesendFileTrackInfoCommandCommand(data);
                            }));
            }
        }

        private void ExecutesendFileTrackInfoCommandCommand(string[] data)
        {
            // Stored through the property so bindings are notified before the actor is told to
            // send the track data.
            FileTrackData = data;

            Actor.Tell(FileFullViewActorCommands.SendFileTrack);
        }
    }
}
