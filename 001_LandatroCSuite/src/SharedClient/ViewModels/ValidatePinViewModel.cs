namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Akka.Actor;
    using Landatro.CSuite.SharedClient.Models;
    using Landatro.CSuite.SharedClient.UIViewActors;
    using GalaSoft.MvvmLight.Command;
    using System;

    /// <summary>
    /// PIN entry screen. Digits accumulate in Passcode, and the check runs once six have been
    /// entered.
    /// </summary>
    public class ValidatePinViewModel : BaseViewModel
    {
        /// <summary>
        /// The state of the CanProgress property.
        /// </summary>
        private bool canProgress;

        /// <summary>
        /// The <see cref="CanProgress" /> property's name.
        /// </summary>
        public const string CanProgressPropertyName = "CanProgress";

        /// <summary>
        /// The state of the Passcode property.
        /// </summary>
        private string passcode;

        /// <summary>
        /// The state of the IsPinValid property.
        /// </summary>
        private bool isPinValid;

        /// <summary>
        /// The state of the ViewCalledFrom property.
        /// </summary>
        private string viewCalledFrom;

        private AccountSettings accountSettings;

        public string Selectedvalue;

        private RelayCommand<string> selectedTextCommand;
        private RelayCommand backButtonSelectedCommand;
        private RelayCommand backButtonLongClickCommand;

        /// <summary>
        /// Gets the CanProgress property.
        /// </summary>
        public bool CanProgress
        {
            get
            {
                return canProgress;
            }

            set
            {
                Set<bool>(CanProgressPropertyName, ref canProgress, value);
            }
        }

        /// <summary>
        /// Gets or sets the ProgressTo property used to navigate to the selected view
        /// </summary>
        public string ProgressTo { get; set; }

        /// <summary>
        /// Gets or sets the Passcode property.
        /// </summary>
        public string Passcode
        {
            get
            {
                return passcode;
            }

            set
            {
                Set<string>(nameof(Passcode), ref passcode, value);

                // Reaching the stored PIN's length triggers validation. Passcode must never be null
                // here, which is why the constructor starts it as an empty string.
                if (Passcode.Length == accountSettings.PassCode.Length)
                {
                    CheckPinValid();
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsPinValid property.
        /// </summary>
        public bool IsPinValid
        {
            get
            {
                return isPinValid;
            }

            set
            {
                Set<bool>(nameof(IsPinValid), ref isPinValid, value);
            }
        }

        /// <summary>
        /// Gets or sets the ViewCalledFrom property.
        /// </summary>
        public string ViewCalledFrom
        {
            get
            {
                return viewCalledFrom;
            }

            set
            {
                Set<string>(nameof(ViewCalledFrom), ref viewCalledFrom, value);
            }
        }

        public ValidatePinViewModel()
        {
            // Non-null start values are required, because the Passcode setter reads Length.
            passcode = string.Empty;
            viewCalledFrom = string.Empty;
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props
                .Create(() => new ValidatePinViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
        }

        /// <summary>
        /// Method to validate the entered pin.
        /// </summary>
        private void CheckPinValid()
        {
            if (IsBusy)
            {
                return;
            }

            CanProgress = false;

            using (this.BusyContext())
            {
                // An empty entry never counts as valid, even if the stored code is also empty.
                this.IsPinValid = Passcode != string.Empty && Passcode.Equals(accountSettings.PassCode);

                // A wrong entry of full length is cleared so the user can retry. The Invalid
                // target lets the view react, for example by showing an error.
                if (this.Passcode.Length == this.accountSettings.PassCode.Length && !this.IsPinValid)
                {
                    // Setting an empty string re-enters the setter, but its length of 0 does not
                    // trigger another check.
                    this.Passcode = string.Empty;
                    this.ProgressTo = "Invalid";
                    CanProgress = true;
                }

                if (this.IsPinValid)
                {
                    // The target screen depends on which screen opened the PIN prompt. Unknown
                    // callers simply reset and stay here.
                    switch (this.ViewCalledFrom)
                    {
                        case "Settings":
                            // Opened from Settings, a correct PIN turns the passcode off and
                            // erases the stored code.
                            accountSettings.IsTurnPasscodeEnable = false;
                            accountSettings.PassCode = string.Empty;
                            this.ProgressTo = "Settings";
                            CanProgress = true;
                            break;
                        case "Splash":
                            this.ProgressTo = "Dashboard";
                            CanProgress = true;
                            break;
                        case "Share":
                            this.ProgressTo = "Share";
                            CanProgress = true;
                            break;
                        default:
                            this.Passcode = string.Empty;
                            this.ProgressTo = string.Empty;
                            CanProgress = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the SelectedTextCommand.
        /// </summary>
        public RelayCommand<string> SelectedTextCommand
        {
            get
            {
                return selectedTextCommand
                    ?? (selectedTextCommand = new RelayCommand<string>(selectedvalue =>
                    {
                        ExecuteSelectedTextCommand(selectedvalue);
                    }));
            }
        }

        /// <summary>
        /// Method to execute the SelectedText command.
        /// </summary>
        private void ExecuteSelectedTextCommand(string selectedvalue)
        {
            this.Selectedvalue = selectedvalue;
            // Each keypad press appends one value. Validation happens in the Passcode setter.
            this.Passcode += selectedvalue;
        }

        /// <summary>
        /// Gets the BackButtonSelectedCommand.
        /// </summary>
        public RelayCommand BackButtonSelectedCommand
        {
            get
            {
                return backButtonSelectedCommand
                    ?? (backButtonSelectedCommand = new RelayCommand(() =>
                    {
                        ExecuteBackButtonSelectedCommand();
                    }));
            }
        }

        /// <summary>
        /// Method to execute the BackButtonSelected command.
        /// </summary>
        private void ExecuteBackButtonSelectedCommand()
        {
            this.Actor.Tell(ValidatePinViewActorCommands.BackButtonState);
        }

        /// <summary>
        /// Gets the BackButtonLongClickCommand.
        /// </summary>
        public RelayCommand BackButtonLongClickCommand
        {
            get
            {
                return backButtonLongClickCommand
                    ?? (backButtonLongClickCommand = new RelayCommand(() =>
                    {
                        ExecuteBackButtonLongClickCommand();
                    }));
            }
        }

        /// <summary>
        /// Method to execute the BackButtonLongClick command.
        /// </summary>
        private void ExecuteBackButtonLongClickCommand()
        {
            this.Actor.Tell(ValidatePinViewActorCommands.BackButtonLongClickState);
        }
    }
}
