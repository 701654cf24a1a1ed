/*
 * Holds the invite-user view model and registers no handlers, so any message sent to it goes
 * unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class InviteUserViewActor : ReceiveActor
    {
        private readonly InviteUserViewModel _viewModel;

        public InviteUserViewActor(InviteUserViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
