/*
 * Actor tied to an AudioMessageViewModel. It keeps the view model passed to its constructor and
 * registers no message handlers.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class AudioMessageViewActor : ReceiveActor
    {
        private readonly AudioMessageViewModel _viewModel;
        public AudioMessageViewActor(AudioMessageViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
