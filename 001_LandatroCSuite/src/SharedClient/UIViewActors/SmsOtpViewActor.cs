/*
 * Holds the SMS one-time-code screen's view model but registers no message handlers, so every
 * message it is sent goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class SmsOtpViewActor : ReceiveActor
    {
        private readonly SmsOtpViewModel _viewModel;

        public SmsOtpViewActor(SmsOtpViewModel viewModel)
        {
            _viewModel = viewModel;

           
        }
    }
}
