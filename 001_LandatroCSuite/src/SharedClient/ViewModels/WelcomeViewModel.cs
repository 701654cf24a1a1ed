/*
 * Backs the welcome screen. Its only action is the get-started command, which opens the data
 * server selection page; unlike the other view models here, it creates no view actor.
 */
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{

    public class WelcomeViewModel : BaseViewModel
    {
        public WelcomeViewModel()
        {

        }

        RelayCommand getStartedCommand;
        public RelayCommand GetStartedCommand
        {
            get
            {
                return getStartedCommand ??
                    (getStartedCommand =
                        new RelayCommand(() => ExecuteGetStartedCommand()));
            }
        }

        void ExecuteGetStartedCommand()
        {
            // A tap while IsBusy is true returns without navigating; otherwise IsBusy is set
            // before the busy context opens and the navigation runs inside it.
            if (IsBusy)
                return;

            IsBusy = true;
            using (BusyContext())
            {
                ActorSystemRefs.Navigation.NavigateTo("DataServerSelectionPage");
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
