using Akka.Actor;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.SharedClient.Helpers;
namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// Handles ViewModel operations for the Passcode Page.
    /// </summary>
    public class PasscodeViewModel : BaseViewModel
    {

        //parent view model field private variable for holding the value
        SettingsViewModel _parentViewModel;

        /// <summary>
        /// Gets passcode type change
        /// </summary>
        /// <value>The passcode command</value>
        RelayCommand<PasscodeChangeType> passcodeCommand;

        /// <summary>
        /// Get or set the ParentViewModel field
        /// </summary>
        public SettingsViewModel ParentViewModel
        {
            get { return _parentViewModel; }
            set { Set(nameof(ParentViewModel), ref _parentViewModel, value); }
        }

        public PasscodeViewModel()
        {
            // The actor runs on the synchronized dispatcher and loads passcode state as soon as
            // the view model is constructed. ParentViewModel is not set at that point, so loading
            // cannot depend on it.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new PasscodeViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(PasscodeViewActorCommands.LoadStateData);
        }

        public RelayCommand<PasscodeChangeType> PasscodeCommand
        {
            get
            {
                // The command is created on first access and then reused, so bindings always see
                // the same instance.
                return passcodeCommand ?? (passcodeCommand = new RelayCommand<PasscodeChangeType>(
                    (selectedtype) =>
                    {
                        ExecutePasscodeCommand(selectedtype);
                    }));
            }
        }

        /// <summary>
        /// Navigates user to SetPasscodePage
        /// on Add or Change passcode  type selection
        /// SelectedType - Add or Change
        /// </summary>
        void ExecutePasscodeCommand(PasscodeChangeType selectedtype)
        {
            // The selected change type is passed as the only navigation argument, so the target
            // page receives it at index zero.
            ActorSystemRefs.Navigation.NavigateTo("SetPasscodePage", new object[] { selectedtype }, NavigationType.None);
        }

        /// <summary>
        /// Adds nothing beyond the base behaviour; the override keeps the appearing hook in one
        /// visible place.
        /// </summary>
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
