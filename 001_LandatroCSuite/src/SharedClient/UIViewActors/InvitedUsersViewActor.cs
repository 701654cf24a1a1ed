/*
 * Holds the invited-users view model and registers no handlers, so any message sent to it goes
 * unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class InvitedUsersViewActor : ReceiveActor
    {
        private readonly InvitedUsersViewModel _viewModel;

        public InvitedUsersViewActor(InvitedUsersViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
