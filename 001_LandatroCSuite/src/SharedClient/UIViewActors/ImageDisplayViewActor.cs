/*
 * Holds the image display view model and registers no message handlers, so any message sent to
 * this actor goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ImageDisplayViewActor : ReceiveActor
    {
        private readonly ImageDisplayViewModel _viewModel;
        public ImageDisplayViewActor(ImageDisplayViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
