/*
 * Holds the state of the password-change screen. Each of the three password setters trims its
 * value and recomputes SubmitEnabled against the password stored in the active account's settings.
 * The command asks the account API actor to make the change, using the stored email and tenant
 * name. It maps the reply to a message in ChangePasswordErrorMsg and, on success, stores the new
 * password so later checks compare against it. IsBusy brackets the request.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using GalaSoft.MvvmLight.Command;
using System;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class ChangePasswordViewModel : BaseViewModel
    {

        /// <summary>
        /// Built once from the active account. It supplies the stored password used by
        /// CheckSubmitEnabled and the email and tenant name sent with the request.
        /// </summary>
        private readonly AccountSettings accountSettings;
        public ChangePasswordViewModel()
        {
            accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
        }

        private bool canProgress = false;
        public const string CanProgressPropertyName = "CanProgress";


        private readonly IRegistrationService RegistrationService;

        public bool CanProgress
        {
            get
            {
                return canProgress;
            }
            set
            {
                Set(CanProgressPropertyName, ref canProgress, value);
            }
        }


        private bool submitEnabled = false;
        public const string SubmitEnabledPropertyName = "SubmitEnabled";

        public string ProgressTo { get; set; }


        public bool SubmitEnabled
        {
            get
            {
                return submitEnabled;
            }
            set
            {
                Set(SubmitEnabledPropertyName, ref submitEnabled, value);
            }
        }

        private string oldPassword = string.Empty;
        private string newPassword = string.Empty;
        private string reenterPassword = string.Empty;

        public string OldPassword
        {
            get
            {
                return oldPassword;
            }
            set
            {
                // Binding null here throws, because Trim is called on the value. Surrounding
                // spaces are removed before the value is stored and validated.
                value = value.Trim();
                Set(ref oldPassword, value);
                CheckSubmitEnabled();
            }
        }

        public string NewPassword
        {
            get
            {
                return newPassword;
            }
            set
            {
                value = value.Trim();
                Set(ref newPassword, value);
                CheckSubmitEnabled();
            }
        }


        public string ReEnterPassword
        {
            get
            {
                return reenterPassword;
            }
            set
            {
                value = value.Trim();
                Set(ref reenterPassword, value);
                CheckSubmitEnabled();
            }
        }


        public const string OnChangePasswordErrorMsg = "ChangePasswordErrorMsg";
        private string changePasswordErrorMsg;
        public string ChangePasswordErrorMsg
        {
            get
            {
                return changePasswordErrorMsg;
            }
            set
            {
                Set(OnChangePasswordErrorMsg, ref changePasswordErrorMsg, value);
            }
        }

        public string Email { get; set; }


        /// <summary>
        /// All of these must hold: each field passes IsValidPassword and has at least 6 characters,
        /// the old field equals the stored password, and the new and re-entered fields match each
        /// other and differ from the old one. Example: with stored "secret1", old "secret1" and new
        /// "newpass9", re-entering "newpass" gives false because it does not match the new field.
        /// Re-entering "newpass9" gives true if the regex accepts both values.
        /// </summary>
        private void CheckSubmitEnabled()
        {
            SubmitEnabled = RegexUtilities.IsValidPassword(OldPassword)
                && OldPassword.Length > 5
                && RegexUtilities.IsValidPassword(NewPassword) && NewPassword.Length > 5 && NewPassword != OldPassword
                && RegexUtilities.IsValidPassword(ReEnterPassword) && ReEnterPassword.Length > 5 && ReEnterPassword != OldPassword && oldPassword == accountSettings.Password && newPassword == reenterPassword;

        }
        /// <summary>
        /// ICommand to submit the password change
        /// </summary>
        private RelayCommand changeUserPasswordCommand;
        /// <summary>
        /// Gets the ChangeUserPasswordCommand.
        /// </summary>
        public RelayCommand ChangeUserPasswordCommand
        {
            get
            {
                return changeUserPasswordCommand
                    ?? (changeUserPasswordCommand = new RelayCommand(
                    () =>
                    {
                        ExecuteChangeUserPasswordCommand();
                    }));
            }
        }

        private async void ExecuteChangeUserPasswordCommand()
        {
            IsBusy = true;
            // The reply is unboxed to ChangePasswordResponse, so the actor must answer with that
            // enum. The stored email and tenant are sent, not the Email property.
            ChangePasswordResponse responce = (ChangePasswordResponse)await ActorSystemRefs.AccountAPIActor.Ask(new ChangePasswordRequest { Email = accountSettings.Email, OldPassword = OldPassword, NewPassword = NewPassword, TeamName = accountSettings.TenantName });
            switch (responce)
            {
                case ChangePasswordResponse.Success:
                    // Updating the stored password means CheckSubmitEnabled now expects the new
                    // value in the old-password field.
                    accountSettings.Password = NewPassword;
                    ChangePasswordErrorMsg = "Password changed successfully";
                    break;
                case ChangePasswordResponse.InavalidUserNameAndPassword:
                    ChangePasswordErrorMsg = "Invalid password!";
                    break;
                case ChangePasswordResponse.InvalidTeamName:
                    ChangePasswordErrorMsg = "Invalid tenantname!";
                    break;

                // These three outcomes share one generic retry message.
                case ChangePasswordResponse.None:
                case ChangePasswordResponse.Failed:
                case ChangePasswordResponse.Error:
                    ChangePasswordErrorMsg = "Something went worng, please try again!";
                    break;

                // Any other value leaves the previous message on screen.
                default: break;
            }
            IsBusy = false;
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
