/*
 * Holds the in-call screen's view model but registers no message handlers, so every message it is
 * sent goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class InCallViewActor : ReceiveActor
    {
        private readonly InCallViewModel _viewModel;

        public InCallViewActor(InCallViewModel viewModel)
        {
            _viewModel = viewModel;


        }
    }
}
