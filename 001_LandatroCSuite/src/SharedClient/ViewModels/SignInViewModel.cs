/*
 * Holds the sign-in form: email, password and team name, plus the server URL, tenant id, domain,
 * port, registration URL and SAS token, and visibility flags for the domain and team fields.
 * Editing the email, password or team name recomputes SignInEnabled. The sign-in command marks the
 * view busy and passes the work to a SignInViewActor that the constructor creates and gives this
 * view model. The privacy-policy and terms-of-use commands only clear CanProgress and open and
 * close a busy context.
 */
using ESS.ServerClient.Core.Requests;
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Services;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.SharedClient.UIViewActors;
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class SignInViewModel : BaseViewModel
    {
        bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";

        string enterpriseServerUrl;

        bool isDomainNameVisible;
        bool isTeamNameVisible;

        bool signInEnabled;
        public const string SignInEnabledPropertyName = "SignInEnabled";

        string _tenantId;
        public const string EmailPropertyName = "Email";
        string email;

        /// <summary>
        /// The value matches the UserRegistrationException property, which raises its change
        /// notification under this name.
        /// </summary>
        public const string OnForgotPasswordException = "UserRegistrationException";
        string _userRegistrationException;
        string password;
        string tenantName;
        string domain;
        int port;
        string registrationUrl;
        string sasToken;

        public SignInViewModel()
        {
            enterpriseServerUrl = string.Empty;
            _tenantId = string.Empty;
            email = string.Empty;
            password = string.Empty;
            tenantName = string.Empty;
            domain = string.Empty;
            registrationUrl = string.Empty;
            sasToken = string.Empty;
            // The actor gets this view model and runs on the synchronized dispatcher; unlike the
            // dialing and teams view models, this constructor sends it no load message.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new SignInViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        public bool CanProgress
        {
            get { return canProgress; }
            set { Set(CanProgressPropertyName, ref canProgress, value); }
        }

        public string EnterpriseServerUrl
        {
            get { return enterpriseServerUrl; }
            set { Set("EnterpriseServerUrl", ref enterpriseServerUrl, value); }
        }

        public string ProgressTo { get; set; }

        public bool IsDomainNameVisible
        {
            get { return isDomainNameVisible; }
            set { Set("IsDomainNameVisible", ref isDomainNameVisible, value); }
        }

        public bool IsTeamNameVisible
        {
            get { return isTeamNameVisible; }
            set { Set("IsTeamNameVisible", ref isTeamNameVisible, value); }
        }

        public bool SignInEnabled
        {
            get { return signInEnabled; }
            set { Set(SignInEnabledPropertyName, ref signInEnabled, value); }
        }

        public string TenantId
        {
            get { return _tenantId; }
            set
            {
                // A null value is ignored, so the previous tenant id stays and no change is
                // raised; an empty or blank string is still accepted and trimmed to "".
                if (value != null)
                {
                    value = value.Trim();
                    Set("TenantId", ref _tenantId, value);
                }
            }
        }

        public string Email
        {
            get { return email; }
            set
            {
                // Trimming happens before validation, so an email typed with spaces around it is
                // checked, and stored, without them.
                value = value.Trim();
                Set(EmailPropertyName, ref email, value);
                // Each of the three fields it reads (email, password and team name) runs this
                // check from its own setter, so the result is correct whichever field the user
                // edits last.
                CheckSignInEnabled();
            }
        }

        public string UserRegistrationException
        {
            get { return _userRegistrationException; }
            set { Set(OnForgotPasswordException, ref _userRegistrationException, value); }
        }

        public string Password
        {
            get { return password; }
            set
            {
                value = value.Trim();
                Set("Password", ref password, value);
                CheckSignInEnabled();
            }
        }

        public string TenantName
        {
            get { return tenantName; }
            set
            {
                value = value.Trim();
                Set("TenantName", ref tenantName, value);
                CheckSignInEnabled();
            }
        }

        public string Domain
        {
            get { return domain; }
            set
            {
                value = value.Trim();
                Set("Domain", ref domain, value);
            }
        }


        public int Port
        {
            get { return port; }
            set { Set("Port", ref port, value); }
        }

        public string RegistrationUrl
        {
            get { return registrationUrl; }
            set
            {
                value = value.Trim();
                Set("RegistrationUrl", ref registrationUrl, value);
            }
        }

        public string SasToken
        {
            get { return sasToken; }
            set
            {
                value = value.Trim();
                Set("SasToken", ref sasToken, value);
            }
        }

        void CheckSignInEnabled()
        {
            SignInEnabled = RegexUtilities.IsValidEmail(email)
                && email.Length > 0
                && RegexUtilities.IsValidPassword(password)
                && password.Length > 0 && TenantName.Length > 0;
        }

        RelayCommand signInCommand;
        public RelayCommand SignInCommand
        {
            get
            {
                return signInCommand ??
                    (signInCommand =
                        new RelayCommand(() => ExecuteSignInCommand()));
            }
        }

        void ExecuteSignInCommand()
        {
            // IsBusy is set before the Tell and is not cleared in this method.
            IsBusy = true;
            Actor.Tell(SignInViewActorCommands.SignIn);
        }

        RelayCommand showPrivacyPolicy;
        public RelayCommand ShowPrivacyPolicy
        {
            get
            {
                return showPrivacyPolicy ??
                    (showPrivacyPolicy =
                        new RelayCommand(() => ExecuteShowPrivacyPolicy()));
            }
        }

        void ExecuteShowPrivacyPolicy()
        {
            // CanProgress is cleared first, and the busy context is then opened and closed around
            // an empty block.
            CanProgress = false;
            using (BusyContext())
            {
            }
        }

        RelayCommand showTermsOfUse;
        public RelayCommand ShowTermsOfUse
        {
            get
            {
                return showTermsOfUse ??
                    (showTermsOfUse =
                        new RelayCommand(() => ExecuteShowTermsOfUse()));
            }
        }

        void ExecuteShowTermsOfUse()
        {
            CanProgress = false;
            using (BusyContext())
            {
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
