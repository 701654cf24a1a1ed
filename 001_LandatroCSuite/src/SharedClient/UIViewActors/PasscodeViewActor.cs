/*
 * Holds the passcode view model and registers no handlers, so any message sent to this actor goes
 * unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class PasscodeViewActor : ReceiveActor
    {
        private readonly PasscodeViewModel _viewModel;

        public PasscodeViewActor(PasscodeViewModel viewModel)
        {
            _viewModel = viewModel;

        }
    }
}
