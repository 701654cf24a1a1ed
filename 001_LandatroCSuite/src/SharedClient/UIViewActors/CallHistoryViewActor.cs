/*
 * Akka receive actor that keeps the call-history view model it is given and registers no Receive
 * handlers, so messages sent to it go unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class CallHistoryViewActor : ReceiveActor
    {
        #region Backing Fields
        private readonly CallHistoryViewModel _viewModel;
        #endregion
        public CallHistoryViewActor(CallHistoryViewModel viewModel)
        {
            _viewModel = viewModel;
          
        }
    }
}
