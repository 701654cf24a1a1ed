/*
 * An Akka.NET actor tied to the custom camera screen. The constructor stores the
 * CustomCamViewModel and registers a single handler for CustomCamViewActorCommands, so messages of
 * any other type go unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Services;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class CustomCamViewActor:ReceiveActor
    {
        private readonly CustomCamViewModel _viewModel;

        public CustomCamViewActor(CustomCamViewModel viewModel)
        {
            _viewModel = viewModel;

            // LoadStateData is accepted but does nothing. Other values of CustomCamViewActorCommands
            // are also received and ignored.
            Receive<CustomCamViewActorCommands>(message =>
            {
                // Work for a command goes in a case here. Akka.NET runs the handler for one
                // message at a time, so a case can update the view model without locking.
                switch (message)
                {
                    case CustomCamViewActorCommands.LoadStateData:
                        break;
                }
            });
        }
    }
}
