/*
 * Entry screen for signing: its single command opens SignaturePadPage through the navigation
 * service and ignores calls made while already busy.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public  class SignatureViewModel : BaseViewModel
    {
        public SignatureViewModel()
        {
        }

        private RelayCommand gotoSignatureViewCommand;

        public RelayCommand SignatureViewCommand
        {

            get
            {
                return gotoSignatureViewCommand
                    ?? (gotoSignatureViewCommand = new RelayCommand(
                        () => { ExecuteSignatureViewCommand(); }));
            }

        }
        private void ExecuteSignatureViewCommand()
        {
            if (IsBusy)
            {
                // Already using the navigation service.
                return;
            }


            using (BusyContext())
            {
                // IsBusy is set inside the busy context before navigating, so a second tap during
                // navigation hits the guard above.
                IsBusy = true;
                ActorSystemRefs.Navigation.NavigateTo("SignaturePadPage");
            }
        }
    }
}
