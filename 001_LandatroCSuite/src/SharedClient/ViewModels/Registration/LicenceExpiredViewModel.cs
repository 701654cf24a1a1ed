/*
 * View model for the licence-expired screen, with three ways forward. LogInCommand sends the
 * entered account id to LicenseValidatePage. SwitchAccountCommand picks the first stored account
 * whose licence has not expired, updates the shared folder location and active account, broadcasts
 * SwitchAccount to the top-level user actors and opens DashboardPage. AddAccountCommand opens
 * DataServerSelectionPage, which leads on to EmailPage.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;



namespace Landatro.CSuite.SharedClient.ViewModels.Registration
{

    public class LicenceExpiredViewModel : BaseViewModel
    {
        #region Backing Fields
        string expiredAccountId = string.Empty;
        #endregion

        #region private fields
        private AppSettings appSettings = AppSettings.Instance;
        #endregion


        #region Constructor
        public LicenceExpiredViewModel()
        {
        }
        #endregion

        #region Property Change methods

        public string ExpiredAccountId
        {
            get { return expiredAccountId; }
            set
            {
                value = value.Trim();
                Set<string>(() => ExpiredAccountId, ref expiredAccountId, value);
            }
        }
        #endregion

        #region Commands


        RelayCommand logInCommand;
        public RelayCommand LogInCommand
        {
            get
            {
                // The async lambda contains no await, so the handler runs to completion
                // synchronously.
                return logInCommand ?? (logInCommand = new RelayCommand(async () =>
                {
                    ExecuteSubmitCommand();
                }));
            }
        }

        private void ExecuteSubmitCommand()
        {
            ActorSystemRefs.Navigation.NavigateTo("LicenseValidatePage", new object[] { ExpiredAccountId }, NavigationType.None);
        }

        RelayCommand switchAccountCommand;
        public RelayCommand SwitchAccountCommand
        {
            get
            {
                return switchAccountCommand ?? (switchAccountCommand = new RelayCommand(async () =>
                {
                    ExecuteswitchAccountCommand();
                }));
            }
        }

        private void ExecuteswitchAccountCommand()
        {
            // Accounts are kept in the order GetAccounts returns them, and each one's licence
            // state is read through a new AccountSettings.
            List<string> accountList = new List<string>();
            var accounts = appSettings.GetAccounts();
            foreach (string email in accounts)
            {
                AccountSettings settings = new AccountSettings(email);
                if (!settings.IsAccountLicenseExpired)
                {
                    accountList.Add(email);
                }
            }
            
            // If every stored account has expired, nothing changes and the user stays on this
            // page.
            if(accountList.Count>0)
            {
                SharedUtils.CurrentFolderLocation = "/" + accountList.First();
                ActorSystemRefs.ActiveAccount = accountList.First();
                ActorSystemRefs.System.ActorSelection("/user/*").Tell(SwitchAccount.Instance);
                ActorSystemRefs.Navigation.NavigateTo("DashboardPage");
            }
        }

        RelayCommand addAccountCommand;
        public RelayCommand AddAccountCommand
        {
            get
            {
                return addAccountCommand ?? (addAccountCommand = new RelayCommand(async () =>
                {
                    ExecuteAddAccountCommand();
                }));
            }
        }

        private void ExecuteAddAccountCommand()
        {
           
            ActorSystemRefs.Navigation.NavigateTo("DataServerSelectionPage");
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
