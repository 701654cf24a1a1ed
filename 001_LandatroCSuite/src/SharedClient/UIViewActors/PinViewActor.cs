/*
 * On SubmitEnabled, stores the re-entered PIN as the account passcode, turns the passcode on and
 * tells the view model to move on to settings.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class PinViewActor : ReceiveActor
    {
        private readonly PinViewModel _viewModel;
		private AccountSettings accountsettings;
        public PinViewActor(PinViewModel viewModel)
        {
            _viewModel = viewModel;
			// The settings are bound once, to whichever account is active when the actor is built.
			accountsettings=new AccountSettings(ActorSystemRefs.ActiveAccount);
			Ready();
        }
		private void Ready()
		{
			Receive<PinViewActorCommands>(command =>
			{
				switch (command)
				{
					case PinViewActorCommands.SubmitEnabled:
					   
							// The destination and the progress flag are set before the passcode is
							// stored.
							_viewModel.ProgressTo = "GoToSettings";
							_viewModel.CanProgress = true;
							accountsettings.PassCode=_viewModel.ReEnterPin;
						accountsettings.IsTurnPasscodeEnable = true;

						break;
				}
			});

		}
    }
}
