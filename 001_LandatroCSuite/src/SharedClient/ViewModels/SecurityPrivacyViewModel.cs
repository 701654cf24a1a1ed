using System;
using System.IO;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class SecurityPrivacyViewModel : BaseViewModel
    {
        public SettingsViewModel ParentViewModel;

        INavigationService navService;

        private readonly Settings Settings;
        #region  Progress
        bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";
        public bool CanProgress
        {
            get { return canProgress; }
            set { Set(CanProgressPropertyName, ref canProgress, value); }
        }

        public string ProgressTo { get; set; }
        #endregion

        public SecurityPrivacyViewModel()
        {
            // The actor starts loading state during construction, so members set afterwards are
            // not yet available to it.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new SecurityPrivacyViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(SecurityPrivacyViewActorCommands.LoadStateData);
        }

        RelayCommand changePasswordCommand;
        /// <summary>
        /// Gets the ChangePasswordCommand.
        /// </summary>
        public RelayCommand ChangePasswordCommand
        {
            get
            {
                return changePasswordCommand ?? (changePasswordCommand = new RelayCommand(
                    () =>
                    {
                        ExecuteChangePasswordCommand();
                    }));
            }
        }

        /// <summary>
        /// it navigate to another page for taking entry of the Old password,New password
        /// and Confirm new Password
        /// </summary>
        void ExecuteChangePasswordCommand()
        {
            ActorSystemRefs.Navigation.NavigateTo(nameof(ViewPageEnum.ChangePasswordPage));
        }

        RelayCommand passcodeOrFingerPrintCommand;
        /// <summary>
        /// PasscodeOrFingerPrintCommand for changing the View
        /// </summary>
        public RelayCommand PasscodeOrFingerPrintCommand
        {
            get
            {
                return passcodeOrFingerPrintCommand ?? (passcodeOrFingerPrintCommand = new RelayCommand(
                    () =>
                    {
                        ExecutePasscodeOrFingerPrintCommand();
                    }));
            }
        }

        /// <summary>
        /// navgate to PasscodeOrFingerPrint Page
        /// </summary>
        void ExecutePasscodeOrFingerPrintCommand()
        {
            // Navigation is skipped while busy, unlike the change-password and shred-mode
            // commands, which always navigate.
            if (IsBusy) { return; }
            ActorSystemRefs.Navigation.NavigateTo(nameof(ViewPageEnum.PasscodeOrFingerPrintPage));
        }

        RelayCommand shredModeCommand;
        /// <summary>
        /// ShredMode Command For Navigation
        /// </summary>
        public RelayCommand ShredModeCommand
        {
            get
            {
                return shredModeCommand ?? (shredModeCommand = new RelayCommand(
                    () =>
                    {
                        ExecuteShredModeCommand();
                    }));
            }
        }

        /// <summary>
        /// navgate to ShredMode page
        /// </summary>
        void ExecuteShredModeCommand()
        {
            ActorSystemRefs.Navigation.NavigateTo(nameof(ViewPageEnum.ShredModePage));
        }

        bool isSendReadReceiptsEnable;
        /// <summary>
        /// Gets or sets the send read receipts enable.
        /// </summary>
        /// <value>SendReadReceiptsEnable of type bool.</value>
        public const string SendReadReceiptsEnablePropertyName = "SendReadReceiptsEnable";
        public bool IsSendReadReceiptsEnable
        {
            get { return isSendReadReceiptsEnable; }
            set { Set(nameof(IsSendReadReceiptsEnable), ref isSendReadReceiptsEnable, value); }
        }
    }
}
