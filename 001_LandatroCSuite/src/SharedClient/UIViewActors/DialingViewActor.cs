/*
 * Connects the outgoing-call screen to the shared VOIP call manager actor. Hang-up, mute and
 * speaker requests from the view go straight to that actor. Call events coming back are turned
 * into view-model flags and status text. Every handler is registered once, from the constructor
 * through Ready, so the actor keeps a single behavior and handles one message at a time.
 */
using Akka.Actor;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Landatro.CSuite.SharedClient.ViewModels;
using System;
using System.Threading.Tasks;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class DialingViewActor : ReceiveActor
    {
        private readonly DialingViewModel _viewModel;
        private IIAXFunctions _iaxFunctions;
        private IAudioService _audioService;
        /// <summary>
        /// The view model is passed in by the caller; the actor only writes its properties and
        /// never replaces it.
        /// </summary>
        public DialingViewActor(DialingViewModel viewModel, IAudioService audioService)
        {
            _viewModel = viewModel;
            _audioService = audioService;
            Ready();
        }

        /// <summary>
        /// LoadStateData and several CallActionType values are matched but do nothing, so those
        /// messages are consumed instead of falling through to Akka's Unhandled.
        /// </summary>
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

            Receive<HangUpCall>(message =>
            {
                ActorSystemRefs.VoipCallManagerActor.Tell(message);
            });
           
            Receive<CallActionType>(message =>
            {
                switch (message)
                {
                    case CallActionType.ActiveIAXCallDoesNotExist:
                    case CallActionType.ActiveIAXCallExists:
                    case CallActionType.UnableToMatchIAXCall:
                        break;
                    // An accepted call closes the call screen at once, while termination below
                    // first shows a reason.
                    case CallActionType.IAXCallAccepted:
                        _viewModel.IsCallScreenClose = true;
                        break;
                    case CallActionType.Ringing:
                        _viewModel.DialStatusText = "Ringing..";
                        break;

                }
            });

            // ReceiveAsync suspends the mailbox until the handler completes. During the 1500 ms
            // delay no other message is handled, so the disconnect reason stays on screen for 1.5
            // s before IsCallScreenClose is set.
            ReceiveAsync<VoiceCallSessionTerminate>(async message =>
            {
                _viewModel.DialStatusText = message.ReasonForDisconnectcall.ToString();
                await Task.Delay(1500);
                _viewModel.IsCallScreenClose = true;
            });
            Receive<CallStatus>(message =>
            {
                switch (message)
                {
                    case CallStatus.Answered:
                        _viewModel.IsCallAnswered = true;
                        break;
                    case CallStatus.RegistrationFailed:
                        _viewModel.DialStatusText = "Registration Failed";
                        break;
                }
            });
            // Only InCall is acted on, and it sets IsDialingScreenClose, a separate flag from
            // IsCallScreenClose.
            Receive<CallState>(message =>
            {
                if (message == CallState.InCall)
                    _viewModel.IsDialingScreenClose = true;
            });
            Receive<MuteUnMuteMessage>(message =>
            {
                ActorSystemRefs.VoipCallManagerActor.Tell(message);
            });
            Receive<SpeakerMessage>(message =>
            {
                ActorSystemRefs.VoipCallManagerActor.Tell(message);
            });
        }
    }
}
