/*
 * Turns a SendLocationMessage command into the parent view model's send-message action. The actor
 * runs nothing itself and only forwards to the command exposed by the parent.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Refit;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class LocationViewActor : ReceiveActor
    {
        private readonly LocationViewModel _viewModel;
        public LocationViewActor(LocationViewModel viewModel)
        {
            _viewModel = viewModel;
            Ready();
        }
        
        private void Ready()
        {
            Receive<LocationViewActorCommands>(command =>
            {
                // Other enum values match no case and are dropped without effect.
                switch (command)
                {
                    case LocationViewActorCommands.SendLocationMessage:
                        // This runs the parent's SendMessageCommand with a null parameter, so the
                        // send relies on state already set on the parent view model.
                        _viewModel.ParentViewModel.SendMessageCommand.Execute(null);
                        break;
                }
            });
        }
    }
}
