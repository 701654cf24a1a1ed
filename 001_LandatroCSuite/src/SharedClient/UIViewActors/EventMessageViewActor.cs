/*
 * Akka actor that only stores the event-message view model; it registers no Receive handlers, so
 * every message it gets goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class EventMessageViewActor : ReceiveActor
    {
        private readonly EventMessageViewModel _viewModel;
        public EventMessageViewActor(EventMessageViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
