/*
 * Holds a NotificationHandler instance and registers no handlers, so any message sent to it goes
 * unhandled.
 */
namespace Landatro.CSuite.SharedClient.UIViewActors
{
    using Akka.Actor;
    using Landatro.CSuite.SharedClient.ViewModels;

    public class NotificationHandlerActor : ReceiveActor
    {
        private readonly NotificationHandler _viewModel;
        public NotificationHandlerActor(NotificationHandler viewModel)
        {
            _viewModel = viewModel;
        }

    }
}
