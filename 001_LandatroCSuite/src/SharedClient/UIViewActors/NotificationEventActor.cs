/*
 * Holds a NotificationEvent instance and registers no handlers, so any message sent to it goes
 * unhandled.
 */
namespace Landatro.CSuite.SharedClient.UIViewActors
{
    using Akka.Actor;
    using Landatro.CSuite.SharedClient.ViewModels;

    public class NotificationEventActor : ReceiveActor
    {
        private readonly NotificationEvent _viewModel;
        public NotificationEventActor(NotificationEvent viewModel)
        {
            _viewModel = viewModel;
        }

    }
}
