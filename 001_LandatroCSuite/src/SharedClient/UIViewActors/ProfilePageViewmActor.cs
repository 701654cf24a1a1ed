/*
 * Holds the profile page view model and registers no handlers, so any message sent to it goes
 * unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ProfilePageViewmActor : ReceiveActor
    {
        private readonly ProfilePageViewmodel _viewModel;
        public ProfilePageViewmActor(ProfilePageViewmodel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
