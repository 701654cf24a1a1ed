/*
 * Holds the notifications-for-messages view model and registers no message handlers, so any
 * message sent to it goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class NotificationsForMessagesViewActor : ReceiveActor
    {
        private readonly NotificationsForMessagesViewModel _viewModel;
        public NotificationsForMessagesViewActor(NotificationsForMessagesViewModel viewModel)
        {
            _viewModel = viewModel;
        }

    }
}
