/*
 * Drives the email-entry step of sign-in. The Email and EnterpriseServerUrl setters recompute
 * ContinueEnabled, and the continue command marks the view model busy and asks an EmailViewActor
 * for the teams tied to the address. NavigateTo takes the resulting TeamsList and picks the next
 * page: the sign-in page when exactly one tenant comes back, and team selection otherwise. Before
 * going to sign-in, it checks the stored accounts; if the same email and tenant are already
 * registered, it raises AccountAlreadyExist instead of navigating.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.UIViewActors;
using ESS.ServerClient.Core.Entities;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class EmailViewModel : BaseViewModel
    {
        public const string OnShowNoTeamsError = "ShowNoTeamsError";
        private string showNoTeamsError;
        public EmailViewModel()
        {
            email = string.Empty;
            enterpriseServerUrl = string.Empty;
            // Email and the server URL are empty strings before the actor is created, so the
            // Length and IsNullOrEmpty checks never see null.
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create(() => new EmailViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }
        public string ShowNoTeamsError
        {
            get { return showNoTeamsError; }
            set
            {
                // Unlike the Set-based properties, this raises PropertyChanged on every
                // assignment, even when the value has not changed.
                showNoTeamsError = value;
                RaisePropertyChanged(OnShowNoTeamsError);
            }
        }

        public const string ContinueEnabledPropertyName = "ContinueEnabled";
        private bool continueEnabled = false;

        public bool ContinueEnabled
        {
            get
            {
                return this.continueEnabled;
            }

            set
            {
                this.Set(ContinueEnabledPropertyName, ref this.continueEnabled, value);
            }
        }

        private string email = string.Empty;

        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                value = value.Trim();
                this.Set(ref this.email, value);
                CheckContinueEnabled();
            }
        }

        bool accountAlreadyExist = false;
        public bool AccountAlreadyExist
        {
            get
            {
                return this.accountAlreadyExist;
            }

            set
            {
                // This also notifies on every assignment, so setting true twice raises the event
                // twice.
                this.accountAlreadyExist = value;
                this.RaisePropertyChanged("AccountAlreadyExist");
            }
        }

        private bool isEnterpriseServer;
        public bool IsEnterpriseServer
        {
            get => isEnterpriseServer;
            set
            {
                Set(ref isEnterpriseServer, value);
            }
        }

        private string enterpriseServerUrl = string.Empty;
        public string EnterpriseServerUrl
        {
            get => enterpriseServerUrl;
            set
            {
                Set(ref enterpriseServerUrl, value);
                CheckContinueEnabled();
            }
        }

        private void CheckContinueEnabled()
        {
            // IsEnterpriseServer is read at the moment of the call. ContinueEnabled is recomputed
            // only when Email or EnterpriseServerUrl is set.
            if (!IsEnterpriseServer)
            {
                ContinueEnabled = (Landatro.CSuite.SharedClient.Helpers.RegexUtilities.IsValidEmail(email) && email.Length > 0);
            }
            else
            {
                // In enterprise mode a non-empty server URL is also required, so a valid email
                // with an empty URL gives false.
                ContinueEnabled = (Landatro.CSuite.SharedClient.Helpers.RegexUtilities.IsValidEmail(email)
                                   && email.Length > 0
                                   && !string.IsNullOrEmpty(EnterpriseServerUrl));
            }
        }

        private RelayCommand showPrivacyPolicy;
        public RelayCommand ShowPrivacyPolicy
        {

            get
            {
                return showPrivacyPolicy
                    ?? (showPrivacyPolicy = new RelayCommand(
                        () => { ExecuteShowPrivacyPolicy(); }));
            }

        }

        private void ExecuteShowPrivacyPolicy()
        {

            IsBusy = true;


            using (BusyContext())
            {
            }

        }



        private RelayCommand showTermsOfUse;
        public RelayCommand ShowTermsOfUse
        {

            get
            {
                return showTermsOfUse
                    ?? (showTermsOfUse = new RelayCommand(
                        () => { ExecuteShowTermsOfUse(); }));
            }

        }

        private void ExecuteShowTermsOfUse()
        {


            using (BusyContext())
            {
            }


        }

        private RelayCommand continueCommand;
        public RelayCommand ContinueCommand
        {

            get
            {
                return continueCommand
                    ?? (continueCommand = new RelayCommand(
                        () => { ExecuteContinueCommand(); }));
            }

        }

        private void ExecuteContinueCommand()
        {

            // IsBusy is set before the message is sent. Tell returns immediately, so the method
            // ends with IsBusy still true.
            IsBusy = true;
            Actor.Tell(EmailViewActorCommands.GetTeams);


        }

        public void NavigateTo(TeamsList teams)
        {
            // Exactly one tenant leads to sign-in. Zero tenants and several tenants both go to
            // TeamSelectionPage with the whole list.
            if (teams.TenantInfo.Count == 1)
            {
                var accounts = AppSettings.Instance.GetAccounts();
                if (accounts != null && accounts.Count > 0)
                {
                    foreach (var account in accounts)
                    {
                        AccountSettings settings = new AccountSettings(account);
                        // string.Equals is ordinal and case sensitive, so the stored email and the
                        // entered one must match exactly, including letter case.
                        if (settings.Email.Equals(Email))
                        {
                            // The server's tenant ID is converted to a string so it can be
                            // compared with the stored TenantID string.
                            if (settings.TenantID.Equals(teams.TenantInfo[0].TenantId.ToString()))
                            {
                                // On a match the method stops here: busy is cleared and no
                                // navigation happens, which leaves the view to react to
                                // AccountAlreadyExist.
                                AccountAlreadyExist = true;
                                IsBusy = false;
                                return;
                            }
                        }
                    }
                }
                // Parameters are passed by position: the email, the single tenant's info, and the
                // enterprise server URL, which may be empty.
                ActorSystemRefs.Navigation.NavigateTo("SignInPage", new object[] { Email, teams.TenantInfo[0], EnterpriseServerUrl }, NavigationType.None);
            }
            else
            {
                ActorSystemRefs.Navigation.NavigateTo("TeamSelectionPage", new object[] { Email, teams.TenantInfo, EnterpriseServerUrl }, NavigationType.None);
            }
        }


        #region Lifecycle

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
