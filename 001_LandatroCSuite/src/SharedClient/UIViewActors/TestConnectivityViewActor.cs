/*
 * Actor tied to a TestConnectivityViewModel. It stores the view model given to its constructor and
 * registers no message handlers.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class TestConnectivityViewActor : ReceiveActor
    {
        private readonly TestConnectivityViewModel _viewModel;
        public TestConnectivityViewActor(TestConnectivityViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
