/*
 * Edits the passcode string held in ValidatePinViewModel in response to keypad commands. It
 * appends the selected value, deletes the last character, or clears the whole string. All state
 * lives in the view model; the actor only reads and writes Passcode.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ValidatePinViewActor : ReceiveActor
    {
        private readonly ValidatePinViewModel _viewModel;
        public ValidatePinViewActor(ValidatePinViewModel viewModel)
        {
            _viewModel = viewModel;
            Ready();
        }

        void Ready()
        {
            Receive < ValidatePinViewActorCommands >(command =>
            {
                
                switch (command)
                {
                    case ValidatePinViewActorCommands.SelectedTextState:
                        // Appends Selectedvalue as text, so "12" plus "3" gives "123"; no length
                        // limit is applied here.
                        _viewModel.Passcode =_viewModel.Passcode+_viewModel.Selectedvalue;
                        break;
                    case ValidatePinViewActorCommands.BackButtonState:
                        // Trim only decides whether to act, and a whitespace-only passcode is left
                        // unchanged. The removal drops the last character of the untrimmed string,
                        // so "1 " becomes "1".
                        if (_viewModel.Passcode.Trim().Length>0)
                        {
                           string removeValue = _viewModel.Passcode.Substring(0, _viewModel.Passcode.Length - 1);
                            _viewModel.Passcode = removeValue;
                        }
                        break;
                    case ValidatePinViewActorCommands.BackButtonLongClickState:
                        _viewModel.Passcode = string.Empty;
                        break;
                    case ValidatePinViewActorCommands.LoadStateData:
                        break;
                    default:
                        break;
                }
            });
        }
    }
}
