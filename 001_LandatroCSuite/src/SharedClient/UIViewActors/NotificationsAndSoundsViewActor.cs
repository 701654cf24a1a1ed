/*
 * Holds the notifications-and-sounds view model and registers no message handlers, so any message
 * sent to it goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class NotificationsAndSoundsViewActor : ReceiveActor
    {
        private readonly NotificationsAndSoundsViewModel _viewModel;
        public NotificationsAndSoundsViewActor(NotificationsAndSoundsViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
