/*
 * Backs the set-password step. The Password and Re_EnterPassword setters recompute
 * ValidateSubmitEnabled after each edit. The submit command marks the view model busy and sends
 * SetPassword to a ResetPasswordViewActor that holds this instance. The other properties only trim
 * and store their values, raising change notifications through MvvmLight's Set.
 */
using System;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class ResetPasswordViewModel : BaseViewModel
    {
        private bool validateSubmitEnabled;
        public ResetPasswordViewModel()
        {
            // Every string starts empty so the Length checks in CheckSubmitEnabled never see null.
            email = string.Empty;
            password = string.Empty;
            reEnterPassword = string.Empty;
            _teamOrganization = string.Empty;
            team = string.Empty;
            userId = string.Empty;
            fullName = string.Empty;
            registrationUrl = string.Empty;

            // The generic Props.Create<T> with an expression builds the actor around this view
            // model. The synchronized dispatcher runs its messages on the SynchronizationContext.
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create<ResetPasswordViewActor>(() => new ResetPasswordViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        public bool ValidateSubmitEnabled
        {
            get
            {
                return validateSubmitEnabled;
            }

            set
            {
                // The notification name is the constant declared below, whose value
                // "ValidateSubmitEnabled" matches this property's name.
                this.Set(SetpasswordEnabledPropertyName, ref this.validateSubmitEnabled, value);
            }
        }


        public const string SetpasswordEnabledPropertyName = "ValidateSubmitEnabled";

        private string email;

        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                // Trim runs first, so assigning null throws here.
                value = value.Trim();
                this.Set(ref this.email, value);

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

        private string reEnterPassword;

        public string Re_EnterPassword
        {
            get
            {
                return this.reEnterPassword;
            }

            set
            {
                value = value.Trim();
                this.Set(ref this.reEnterPassword, value);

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
                // Null is ignored, keeping the previous value.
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

        private string userId;
        public string UserId
        {
            get
            {
                return userId;
            }
            set
            {
                value = value.Trim();
                this.Set(ref this.userId, value);
            }
        }

        private string fullName;
        public string FullName
        {
            get
            {
                return fullName;
            }
            set
            {
                value = value.Trim();
                this.Set(ref this.fullName, value);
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


        private void CheckSubmitEnabled()
        {
            // Both passwords must pass IsValidPassword, be longer than five characters, and be
            // equal. For example, "abc12" (5 characters) fails even when both entries match, while
            // "abc123" entered twice passes the length and equality checks. Leading and trailing
            // spaces were already trimmed by the setters.
            ValidateSubmitEnabled = (RegexUtilities.IsValidPassword(password) && password.Length > 5 && RegexUtilities.IsValidPassword(reEnterPassword) && reEnterPassword.Length > 5 && password == reEnterPassword);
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
                // Trim is applied to the incoming value, so this property cannot be set back to
                // null.
                value = value.Trim();
                this.Set(ErrorMessagePropertyName, ref this.errorMessage, value);

            }
        }




        private RelayCommand submitCommand;

        public RelayCommand SubmitCommand
        {
            get
            {
                return submitCommand
                    ?? (submitCommand = new RelayCommand(
                        () => { ExecuteSubmitCommand(); }));
            }
        }

        private void ExecuteSubmitCommand()
        {
            // Tell returns immediately, so IsBusy is still true when this method ends.
            IsBusy = true;

            Actor.Tell(ResetPasswordViewActorCommands.SetPassword);

        }

    }


}
