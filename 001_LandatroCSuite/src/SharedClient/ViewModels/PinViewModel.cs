using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// Both PIN fields start empty, so SubmitEnabled is false until the user enters matching valid
    /// PINs.
    /// </summary>
    public class PinViewModel : BaseViewModel
    {
        /// <summary>
        /// Notify if the Progress form can be progress
        /// </summary>
        public bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";

        /// <summary>
        /// Is the Progress form can be Progress if yes then set
        /// </summary>
        /// <value>true or false depend on controls on Link form.</value>
        public bool CanProgress
        {
            get { return canProgress; }
            set { Set(CanProgressPropertyName, ref canProgress, value); }
        }

        /// <summary>
        /// Gets or sets the progress target
        /// </summary>
        public string ProgressTo { get; set; }

        public PinViewModel()
        {
            // Both fields are set before the actor starts, so CheckSubmitEnabled never reads a
            // null PIN.
            pin = string.Empty;
            reenterpin = string.Empty;
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new PinViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(PinViewActorCommands.LoadStateData);
        }

        #region Initial setup
        bool submitEnabled;
        public const string SubmitEnabledPropertyName = "SubmitEnabled";
        public bool SubmitEnabled
        {
            get { return submitEnabled; }
            set { Set(SubmitEnabledPropertyName, ref submitEnabled, value); }
        }

        string pin;
        /// <summary>
        /// Gets or sets the Pin
        /// </summary>
        /// <value>The Pin.</value>
        public string Pin
        {
            get { return pin; }
            set
            {
                // Whitespace is trimmed before storing and comparing, so " 1234" and "1234" count
                // as equal. Assigning null throws here.
                value = value.Trim();
                Set(nameof(Pin), ref pin, value);
                // Runs on every change, so SubmitEnabled always reflects the latest pair of
                // values.
                CheckSubmitEnabled();
            }
        }

        string reenterpin;
        /// <summary>
        /// Gets or sets the re-entered Pin
        /// </summary>
        /// <value>The re-entered Pin.</value>
        public string ReEnterPin
        {
            get { return reenterpin; }
            set
            {
                // Trimmed the same way as Pin so the equality check compares like with like. Null
                // input throws here.
                value = value.Trim();
                Set(nameof(ReEnterPin), ref reenterpin, value);
                CheckSubmitEnabled();
            }
        }

        /// <summary>
        /// Check the conditions and set the SubmitEnabled property accordingly
        /// </summary>
        void CheckSubmitEnabled()
        {
            // Both values must pass IsValidPin and must be exactly equal. The length clause
            // reduces to length at most 8, so 9 characters fail and 6 pass.
            SubmitEnabled =
                   RegexUtilities.IsValidPin(pin) &&
                   (pin.Length <= 4 || pin.Length <= 8) &&
                   RegexUtilities.IsValidPin(reenterpin) && (reenterpin.Length <= 4 || reenterpin.Length <= 8)
                    && pin == reenterpin;
        }
        #endregion

        /// <summary>
        /// Gets the submit command.
        /// </summary>
        /// <value>The submit command.</value>
        RelayCommand submitCommand;
        public RelayCommand SubmitCommand
        {
            get
            {
                return submitCommand ?? (submitCommand = new RelayCommand(
                    () =>
                    {
                        ExecuteSubmitCommand();
                    }));
            }
        }

        /// <summary>
        /// Sends the submit command to the actor.
        /// </summary>
        void ExecuteSubmitCommand()
        {
            // Only a command is sent here; the actor reads the PIN values from this view model.
            Actor.Tell(PinViewActorCommands.SubmitEnabled);
        }

    }
}
