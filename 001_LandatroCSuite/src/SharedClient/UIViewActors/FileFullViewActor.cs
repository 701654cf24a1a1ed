/*
 * Akka actor for the full-file view that reacts to FileFullViewActorCommands; only SendFileTrack
 * does work, building a file-track item from the view model's string data and either sending it
 * through the account manager or saving it locally as unsent.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class FileFullViewActor : ReceiveActor
    {
        private readonly FileFullViewModel _viewModel;
        public FileFullViewActor(FileFullViewModel viewModel)
        {
            _viewModel = viewModel;
            // ReceiveActor handlers must be registered during construction, so Ready is called
            // here.
            Ready();
        }
        private void Ready()
        {
            Receive<FileFullViewActorCommands>(command =>
            {
                switch (command)
                {
                    case FileFullViewActorCommands.LoadStateData: { break; }
                    case FileFullViewActorCommands.SendFileTrack:
                        {
                            try
                            {
                                var fileTrack = SharedUtils.GetFileTrackItem(_viewModel.FileTrackData);
                                // The comparison is case-sensitive: only the exact string "True"
                                // sends the track, while "true" or "False" takes the else branch.
                                if (_viewModel.FileTrackData[0] == "True")
                                {
                                    ActorSystemRefs.AccountManager.Tell(new SendFileTrack(fileTrack.FileTrackId, fileTrack.SenderId, fileTrack.Type, fileTrack.Duration));
                                }
                                else
                                {
                                    fileTrack.IsSent = false;
                                    RealmDatabase.SaveFileTrackItem(ActorSystemRefs.ActiveAccount, fileTrack);
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                            // LoadStateData only breaks, so this jump just ends the case after
                            // either branch or a caught exception.
                            goto case FileFullViewActorCommands.LoadStateData;
                        }
                    case FileFullViewActorCommands.ForwardFile: { break; }
                    case FileFullViewActorCommands.DeleteFile: { break; }
                }
            });
        }
    }
}
