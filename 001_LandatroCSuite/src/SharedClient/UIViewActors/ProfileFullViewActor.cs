/*
 * Holds the full-profile view model and registers no handlers, so any message sent to it goes
 * unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ProfileFullViewActor : ReceiveActor
    {
        private readonly ProfileFullViewModel _viewModel;
        public ProfileFullViewActor(ProfileFullViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
