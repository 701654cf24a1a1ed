/*
 * Handles commands from the photo step of account setup. The only command with an effect opens the
 * shares-generation page and passes it the shares path held in the view model; LoadStateData,
 * OpenCam and GotoSignatureState are consumed without effect.
 */
using Akka.Actor;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class TakePhotoViewActor : ReceiveActor
    {
        private readonly TakePhotoViewModel _viewModel;

        public TakePhotoViewActor(TakePhotoViewModel viewModel)
        {
            _viewModel = viewModel;

            Receive<TakePhotoViewActorCommands>(message =>
            {
                switch (message)
                {
                    case TakePhotoViewActorCommands.LoadStateData:
                        break;

                    case TakePhotoViewActorCommands.SharesPathData:
                        // _sharesPathData is read when the command arrives, so the view model must
                        // set it before sending SharesPathData. It is passed as the single element
                        // of the navigation argument array.
                        ActorSystemRefs.Navigation.NavigateTo("SharesGenerationPage", new object[] { _viewModel._sharesPathData });
                        break;

                    case TakePhotoViewActorCommands.OpenCam:
                        break;
                    case TakePhotoViewActorCommands.GotoSignatureState:
                        break;
                }
            });
        }
    }
}
