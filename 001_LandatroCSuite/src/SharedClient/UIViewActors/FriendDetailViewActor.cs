/*
 * Akka.NET receive actor holding a friend-detail view model; it registers no Receive handlers, so
 * every message goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class FriendDetailViewActor : ReceiveActor
    {
        private readonly FriendDetailViewModel _viewModel;

        public FriendDetailViewActor(FriendDetailViewModel viewModel)
        {
            _viewModel = viewModel;
        }       
    }
}
