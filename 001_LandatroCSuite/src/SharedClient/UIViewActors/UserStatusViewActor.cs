/*
 * Holds the UserStatusViewModel passed to its constructor and registers no handlers, so it reacts
 * to no message.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class UserStatusViewActor : ReceiveActor
    {
        private readonly UserStatusViewModel _viewModel;
        public UserStatusViewActor(UserStatusViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
