/*
 * Backs the incoming-call screen. It forwards the user's accept and hang-up choices to the shared
 * VOIP call manager actor. When a session ends or a hang-up arrives, it closes the screen through
 * the view model.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class IncomingViewActor : ReceiveActor
    {
        private readonly IncomingViewModel _viewModel;
        public IncomingViewActor(IncomingViewModel viewModel)
        {
            _viewModel = viewModel;
            Ready();
        }

        private void Ready()
        {
            Receive<ViewActorCommands>(cmd =>
            {
                switch (cmd)
                {
                    case ViewActorCommands.LoadStateData:
                        break;
                }
            });

            // CallAccepted and HangUpCall are passed on unchanged; this actor keeps no call state
            // of its own.
            Receive<CallAccepted>(message =>
            {
                ActorSystemRefs.VoipCallManagerActor.Tell(message);
            });

            Receive<HangUpCall>(message =>
            {
                ActorSystemRefs.VoipCallManagerActor.Tell(message);
            });

            // Unlike the dialing screen, termination closes this screen immediately, with no
            // reason text and no delay.
            Receive<VoiceCallSessionTerminate>(async message =>
            {
                _viewModel.IsCallScreenClose = true;
            });

            Receive<CallActionType>(message =>
            {
                switch (message)
                {
                    case CallActionType.Ringing:
                        break;
                    // Ringing is consumed without effect, and HangUp closes the screen just as a
                    // terminated session does.
                    case CallActionType.HangUp:
                        _viewModel.IsCallScreenClose = true;
                        break;
                }
            });
        }
    }
}
