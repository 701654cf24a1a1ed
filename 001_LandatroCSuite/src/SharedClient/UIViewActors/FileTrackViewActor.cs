/*
 * Akka.NET receive actor that fills a file-track view model with the stored file-track records for
 * its track id and the active account, keeping one record per receiver and type. Ready sets up the
 * handlers once in the constructor, and all work happens when a LoadStateData command arrives.
 * TrackingMessageInfo messages are also accepted but change no state.
 */
using Akka.Actor;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class FileTrackViewActor : ReceiveActor
    {
        private readonly FileTrackViewModel _viewModel;
        public FileTrackViewActor(FileTrackViewModel viewModel)
        {
            _viewModel = viewModel;
            // Akka requires Receive handlers to be registered during construction, so Ready must
            // run here.
            Ready();
        }

        private void Ready()
        {
            // LoadStateData is the only command that does any work. Other command values are accepted
            // and ignored.
            Receive<FileTrackViewActorCommands>(command => 
                {
                    switch(command)
                    {
                        case FileTrackViewActorCommands.LoadStateData:
                            var fileTracks = RealmDatabase.GetFileTrackItems(_viewModel.FileTrackId, ActorSystemRefs.ActiveAccount);
                            // With no matching records the view model's FileTrackList is left as
                            // it was, not cleared.
                            if (fileTracks.Count() != 0)
                            {
                                // Keeps the first record of each ReceiverId and Type pair in
                                // stored order, so two type-X records and one type-Y record for
                                // receiver A yield two entries.
                                var trackList = fileTracks.ToList().GroupBy(i => new { i.ReceiverId, i.Type }).Select(group => group.First());
                                _viewModel.FileTrackList = new ObservableCollection<FileTrack>(trackList.ToList());
                            }
                            break;
                        default:
                            break;
                    }
                });

            Receive<TrackingMessageInfo>(
                message =>
                {
                    switch(message)
                    {
                        case TrackingMessageInfo trackinMessage when trackinMessage.CSuiteType == CSuiteType.Request && trackinMessage.TransactionType == TransactionType.TrackFile:
                            break;

                        default:
                            break;
                    }
                });
        }
    }
}
