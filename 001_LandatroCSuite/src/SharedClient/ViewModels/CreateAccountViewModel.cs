/*
 * Backs an account-creation form. Each text property trims its input and stores it through
 * MvvmLight's Set, and the name and password setters recompute SubmitEnabled after every edit. The
 * submit command only marks the view model busy and sends CreateAccount to a
 * CreateAccountViewActor built around this instance, so the account work happens in that actor,
 * which holds a reference to this view model. Fields start as empty strings so the Length checks
 * in CheckSubmitEnabled can run before any input arrives.
 */
using System;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class CreateAccountViewModel : BaseViewModel
    {
        public CreateAccountViewModel()
        {
            // Every field starts as an empty string rather than null, because CheckSubmitEnabled
            // reads Length on firstName, lastName, password and repassword as soon as the first of
            // those setters runs.
            firstName = string.Empty;
            lastName = string.Empty;
            password = string.Empty;
            email = string.Empty;
            repassword = string.Empty;
            _teamOrganization = string.Empty;
            team = string.Empty;
            registrationUrl = string.Empty;

            // The actor is given this view model. The synchronized dispatcher runs its messages on
            // the SynchronizationContext instead of the thread pool. The ActorRef is kept in the
            // inherited Actor property for later Tell calls.
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create(() => new CreateAccountViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        public const string SubmitEnabledPropertyName = "SubmitEnabled";
        private bool submitEnabled = false;

        public bool SubmitEnabled
        {
            get
            {
                return this.submitEnabled;
            }

            set
            {
                // This Set overload raises PropertyChanged for "SubmitEnabled" only when the value
                // actually changes.
                this.Set(SubmitEnabledPropertyName, ref this.submitEnabled, value);
            }
        }

        private string firstName;

        public string FirstName
        {
            get
            {
                return this.firstName;
            }

            set
            {
                // Trim runs before the value is stored, so "  Ann " is stored as "Ann". A null
                // value throws here, whereas TeamOrganization ignores null.
                value = value.Trim();
                this.Set(ref this.firstName, value);

                this.CheckSubmitEnabled();
            }
        }

        private string lastName;

        public string LastName
        {
            get
            {
                return this.lastName;
            }

            set
            {
                value = value.Trim();
                this.Set(ref this.lastName, value);

                this.CheckSubmitEnabled();

            }
        }

        private string password;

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
                this.CheckSubmitEnabled();
            }
        }

        private string email;

        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                value = value.Trim();
                // The email is trimmed and stored, but it is not one of the conditions in
                // CheckSubmitEnabled.
                this.Set(ref this.email, value);

            }
        }

        private string repassword;

        public string RePassword
        {
            get
            {
                return this.repassword;
            }

            set
            {
                value = value.Trim();
                this.Set(ref this.repassword, value);
                this.CheckSubmitEnabled();

            }
        }

        private string _teamOrganization;

        public string TeamOrganization
        {
            get
            {
                return _teamOrganization;
            }
            set
            {
                // A null value is ignored and leaves the previous team organization in place.
                if (value != null)
                {
                    value = value.Trim();
                    this.Set(ref _teamOrganization, value);
                }
            }


        }

        private string team;

        public string Team
        {
            get
            {
                return this.team;
            }

            set
            {
                value = value.Trim();
                this.Set(ref this.team, value);

            }
        }
        private string registrationUrl;

        public string RegistrationUrl
        {
            get
            {
                return registrationUrl;
            }
            set
            {
                value = value.Trim();
                this.Set(ref registrationUrl, value);

            }
        }
        public const string ErrorMessagePropertyName = "ErrorMessage";

        private string errorMessage = null;

        public string ErrorMessage
        {

            get
            {
                return errorMessage;
            }

            set
            {
                value = value.Trim();
                // Trim is called on the incoming value, so this property cannot be set back to
                // null once the page is running.
                this.Set(ErrorMessagePropertyName, ref this.errorMessage, value);

            }
        }


        private void CheckSubmitEnabled()
        {
            // All seven conditions must hold: both names are non-empty after trimming, both
            // passwords are accepted by RegexUtilities.IsValidPassword and are non-empty, and the
            // two passwords are equal. For example, "Ann", "Lee", "abc123" and "abc124" gives
            // false because the passwords differ, whatever IsValidPassword returns.
            SubmitEnabled = (firstName.Length > 0 && lastName.Length > 0 && Landatro.CSuite.SharedClient.Helpers.RegexUtilities.IsValidPassword(password) && password.Length > 0 && Landatro.CSuite.SharedClient.Helpers.RegexUtilities.IsValidPassword(repassword) && repassword.Length > 0 && password == repassword);
        }

        private RelayCommand submitCommand;

        public RelayCommand SubmitCommand
        {
            get
            {
                // The command is created on first access and reused afterwards. Its lambda calls
                // ExecuteSubmitCommand, which returns as soon as the message is queued.
                return submitCommand
                    ?? (submitCommand = new RelayCommand(
                        async () => { ExecuteSubmitCommand(); }));
            }
        }

        private void ExecuteSubmitCommand()
        {

            // Tell returns at once and nothing in this method clears IsBusy, so the busy state is
            // still set when the command finishes.
            IsBusy = true;

            Actor.Tell(CreateAccountViewActorCommands.CreateAccount);

        }

    }
}
