/*
 * Akka actor bound to the file-send confirmation view model; the constructor calls Ready to
 * register its only handler, for FileSendConfirmationViewActorCommands, and messages of other
 * types go unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class FileSendConfirmationViewActor : ReceiveActor
    {
        private readonly FileSendConfirmationViewModel _viewModel;
        public FileSendConfirmationViewActor(FileSendConfirmationViewModel viewModel)
        {
            _viewModel = viewModel;
            Ready();
        }
        private void Ready()
        {
            // Registered from the constructor, as ReceiveActor requires.
            Receive<FileSendConfirmationViewActorCommands>(command =>
            {
                switch (command)
                {
                    // LoadStateData is accepted but triggers no work, so sending it has no effect.
                    case FileSendConfirmationViewActorCommands.LoadStateData: { break; }
                }
            });
        }
    }
}
