/*
 * Akka.NET receive actor holding a friend-edit view model; it registers no Receive handlers, so
 * every message goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class FriendEditViewActor : ReceiveActor
    {
        private readonly FriendEditViewModel _viewModel;

        public FriendEditViewActor(FriendEditViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
