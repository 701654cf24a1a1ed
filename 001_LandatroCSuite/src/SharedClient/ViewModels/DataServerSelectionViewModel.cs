/*
 * View model for choosing a data server: a bindable IsEnterpriseServer flag plus a command that
 * carries it to EmailPage. Navigation goes through the shared ActorSystemRefs.Navigation, and
 * IsBusy keeps a repeated command invocation from navigating twice.
 */
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class DataServerSelectionViewModel : BaseViewModel
    {
        #region Backing Fields
        bool isEnterpriseServer;
        #endregion

        #region Constructor
        public DataServerSelectionViewModel()
        {

        }
        #endregion

        #region Property Change methods

        public bool IsEnterpriseServer
        {
            get { return isEnterpriseServer; }
            set
            {
                Set<bool>(() => IsEnterpriseServer, ref isEnterpriseServer, value);
            }
        }
        #endregion


        #region Commands
        private RelayCommand selectAccountCommand;
        public RelayCommand SelectAccountCommand
        {
            get
            {
                // The command is created on the first get and reused afterwards, so every binding
                // gets the same instance.
                return selectAccountCommand ?? (selectAccountCommand = new RelayCommand(() =>
                {
                    ExecuteSelectAccountCommand();
                }));
            }
        }

        private void ExecuteSelectAccountCommand()
        {
            // A second invocation while IsBusy is already true returns without navigating.
            if (IsBusy)
                return;

            IsBusy = true;

            using (BusyContext())
            {

                // The flag is the only navigation argument, so EmailPage gets the server choice as
                // its first parameter.
                ActorSystemRefs.Navigation.NavigateTo("EmailPage", new object[] { IsEnterpriseServer }, NavigationType.None);

            }


        }
        #endregion

        #region Methods
        public override void OnAppearing()
        {
            base.OnAppearing();


        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();

        }
        #endregion


    }

}
