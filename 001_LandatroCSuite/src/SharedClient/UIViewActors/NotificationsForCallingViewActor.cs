/*
 * Holds the notifications-for-calling view model and registers no message handlers, so any message
 * sent to it goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class NotificationsForCallingViewActor : ReceiveActor
    {
        private readonly NotificationsForCallingViewModel _viewModel;
        public NotificationsForCallingViewActor(NotificationsForCallingViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
