/*
 * Actor for a SignaturePadViewModel that handles SignaturePadViewActorCommands synchronously.
 * LoadStateData is matched but does nothing, and other command values are ignored.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class SignaturePadViewActor : ReceiveActor
    {
        private readonly SignaturePadViewModel _viewModel;
        public SignaturePadViewActor(SignaturePadViewModel viewModel)
        {
            _viewModel = viewModel;
            Receive<SignaturePadViewActorCommands>((message) => 
            {
                switch (message)
                {
                    case SignaturePadViewActorCommands.LoadStateData:
                        break;
                }
            });
        }
    }
}
