/*
 * Handles re-authentication for an account whose license has expired. The Email and Password
 * setters keep LogInEnabled current, and the login command calls the registration service with the
 * tenant taken from the stored settings for ExpiredAccountId. The authentication state in the
 * response decides the next step. A successful login either restarts that account and opens the
 * dashboard or sends the user to take a photo, while invalid credentials and pending states lead
 * to the license-expired page. No actor is created here; the service is called directly.
 */
using System;
using System.Threading.Tasks;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using ESS.ServerClient.Core.Entities;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class LicenseValidateViewModel : BaseViewModel
    {
        string email = string.Empty;
        string password = string.Empty;
        /// <summary>
        /// ExpiredAccountId must be set before logging in, because its stored settings supply the
        /// tenant URL and tenant ID.
        /// </summary>
        string expiredAccountId = string.Empty;
        private bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";
        IRegistrationService registrationService;

        public bool CanProgress
        {
            get
            {
                return canProgress;
            }
            set
            {
                this.Set(CanProgressPropertyName, ref canProgress, value);
            }
        }

        private bool logInEnabled;
        public const string LogInEnabledPropertyName = "LogInEnabled";
        public bool LogInEnabled
        {
            get
            {
                return logInEnabled;
            }
            set
            {
                this.Set(LogInEnabledPropertyName, ref logInEnabled, value);
            }
        }



        public const string EmailPropertyName = "Email";
        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                value = value.Trim();
                this.Set(EmailPropertyName, ref email, value);
                CheckLogInEnabled();
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }

            set
            {
                value = value.Trim();
                this.Set(ref this.password, value);
                CheckLogInEnabled();
            }
        }

        private void CheckLogInEnabled()
        {
            // Both email and password must pass the RegexUtilities checks and be non-empty after
            // trimming.
            LogInEnabled = (Landatro.CSuite.SharedClient.Helpers.RegexUtilities.IsValidEmail(email) && email.Length > 0 && Landatro.CSuite.SharedClient.Helpers.RegexUtilities.IsValidPassword(password) && password.Length > 0);
        }

        public string ExpiredAccountId
        {
            get
            {
                return expiredAccountId;
            }
            set
            {
                value = value.Trim();
                this.Set(ref expiredAccountId, value);
            }
        }

        private RelayCommand logInCommand;
        public RelayCommand LogInCommand
        {

            get
            {
                return logInCommand
                    ?? (logInCommand = new RelayCommand(
                        () => { ExecuteLogInCommand(); }));
            }

        }

        private void ExecuteLogInCommand()
        {
            IsBusy = true;
            try
            {
                // If this call throws, the catch below shows a generic message and clears IsBusy
                // so the user can try again.
                CallValidateUserService();
            }
            catch (Exception e)
            {
                UserRegistrationException = "Something went wrong, please try again";
                IsBusy = false;
            }
        }
        /// <summary>
        /// The constant's value matches the UserRegistrationException property, and that is the
        /// name PropertyChanged reports.
        /// </summary>
        public const string OnForgotPasswordException = "UserRegistrationException";
        private string _userRegistrationException;
        public string UserRegistrationException
        {
            get { return _userRegistrationException; }
            set
            {
                Set(OnForgotPasswordException, ref _userRegistrationException, value);
            }
        }

        private async Task CallValidateUserService()
        {
            var settings = new AccountSettings(ExpiredAccountId);
            // The service is created once, with the tenant URL from the settings read on the first
            // call, and is reused on later calls.
            if (registrationService == null)
            {
                registrationService = new RegistrationService(settings.TenantURL);
            }

            var response = await registrationService.ValidateUser(Email, Password, settings.TenantID);

            // A null response leaves every property unchanged.
            if (response != null)
            {
                // The tenant URL comes from the stored settings, not from the ServerUrl in the
                // response.
                ValidateAccountResult result = new ValidateAccountResult(response.UserId, response.UserName, response.AuthenticateState, response.ServerUrl, settings.TenantURL);
                switch (result.AuthState)
                {
                    case AuthenticateState.Success:
                        // Settings are reloaded for the user ID returned by the server, not for
                        // ExpiredAccountId.
                        var accountSettings = new AccountSettings(result.UserID);
                        if (accountSettings.IsSharesGenerated)
                        {
                            // Both flags are cleared before the account actors are started.
                            accountSettings.IsLogoutOrRelogin = false;
                            accountSettings.IsAccountLicenseExpired = false;
                            ActorSystemRefs.AccountManager.Tell(new StartAccountActors(result.UserID));
                            IsBusy = false;
                            // Switching happens only when the returned user differs from the
                            // active one. For user "u2", the folder location becomes "/u2", the
                            // active account becomes "u2", and then SwitchAccount is sent to every
                            // top-level actor under /user. The folder and active account are
                            // updated before the broadcast goes out.
                            if (result.UserID != ActorSystemRefs.ActiveAccount)
                            {
                                SharedUtils.CurrentFolderLocation = "/" + result.UserID;
                                ActorSystemRefs.ActiveAccount = result.UserID;
                                ActorSystemRefs.System.ActorSelection("/user/*").Tell(SwitchAccount.Instance);
                            }
                            ActorSystemRefs.Navigation.NavigateTo("DashboardPage");
                        }
                        else if (!accountSettings.IsSharesGenerated)
                        {
                            IsBusy = false;
                            ActorSystemRefs.Navigation.NavigateTo("TakePhotoPage");
                        }
                        else
                        {
                            IsBusy = false;
                        }
                        break;
                    case AuthenticateState.UserNameOrPasswordInvalid:
                        IsBusy = false;
                        // Wrong credentials reopen the license-expired page for the same expired
                        // account id.
                        ActorSystemRefs.Navigation.NavigateTo("LicenseExpiredPage", new object[] { ExpiredAccountId }, NavigationType.None);
                        break;
                    case AuthenticateState.InactivePendingEmailConfirm:
                    case AuthenticateState.InactivePendingApproval:
                        IsBusy = false;
                        // Pending confirmation or pending approval opens the same page, but with
                        // the user ID from the response.
                        ActorSystemRefs.Navigation.NavigateTo("LicenseExpiredPage", new object[] { result.UserID }, NavigationType.None);
                        break;
                    default:
                        {
                            // Any other state is shown by its enum name as the error text.
                            UserRegistrationException = result.AuthState.ToString();
                            IsBusy = false;
                            break;
                        }
                }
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


        public LicenseValidateViewModel()
        {
        }


    }
}
