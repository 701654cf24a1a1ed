/*
 * Actor tied to a UserPresenceStatusViewModel. It stores the view model given to its constructor
 * and registers no message handlers.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class UserPresenceStatusViewActor : ReceiveActor
    {
        private readonly UserPresenceStatusViewModel _viewModel;
        public UserPresenceStatusViewActor(UserPresenceStatusViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
