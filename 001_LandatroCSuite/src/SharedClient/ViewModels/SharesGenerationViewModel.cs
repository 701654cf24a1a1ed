/*
 * Coordinates share generation for the active account. The constructor stores the share-generation
 * and image services, loads the active account's settings, and creates a SharesGenerationViewActor
 * that holds this instance. The generate and join commands mark the view model busy and send a
 * command to that actor. Image paths and results are exposed partly as notified properties and
 * partly as plain public fields. The dashboard command ends the flow and registers the account
 * with the account manager the first time shares exist.
 */
using System;
using System.Threading.Tasks;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class SharesGenerationViewModel : BaseViewModel
    {

        public ISharesGenerationService _shareGenerationService;
        INavigationService Nav;
        public IImageManipulationService _imageManipulationService;
        public SharesGenerationViewModel(ISharesGenerationService sharesGenerationService, IImageManipulationService imageManipulationService)
        {
            _imageManipulationService = imageManipulationService;
            _shareGenerationService = sharesGenerationService;
            // Settings are read once, for whichever account is active when the view model is
            // built.
            settings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create(() => new SharesGenerationViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }
        private bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";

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

        /// <summary>
        /// Despite its name, this constant holds the notification name for SourceImagePath.
        /// </summary>
        public const string SharesPath = "SourceImagePath";
        private string sourceImagePath;
        public readonly IEncryptionService _encryptionService;
        public string SharesFolderPath;
        public string SourceImagePath
        {
            get
            {
                return sourceImagePath;
            }
            set
            {
                this.Set(SharesPath, ref sourceImagePath, value);
            }
        }
        /// <summary>
        /// Notification name for JoinSharesDone, which holds a string rather than a bool.
        /// </summary>
        public const string JoinSharesCompleted = "JoinSharesDone";
        private string isjoinSharedone;
        public string JoinSharesDone
        {
            get
            {
                return isjoinSharedone;
            }
            set
            {
                this.Set(JoinSharesCompleted, ref isjoinSharedone, value);
            }
        }
        /// <summary>
        /// These public fields raise no change notifications, so the view is not told when they are
        /// assigned.
        /// </summary>
        public string GrayScaleImagePath;
        public const string SharesOneImagePath = "ShareOneImagePath";
        private string shareOneImagePath;
        public string ShareOneImagePath
        {
            get
            {
                return shareOneImagePath;
            }
            set
            {
                this.Set(SharesOneImagePath, ref shareOneImagePath, value);
            }
        }
        public string ShareTwoImagePath;
        public string JoinedImagePath;
        public string[] strSharesPath;
        public string sourceFilePath;
        public AccountSettings settings;

        private RelayCommand sharesGenerateCommand;

        public RelayCommand GenerateSharesCommand
        {

            get
            {
                return sharesGenerateCommand
                    ?? (sharesGenerateCommand = new RelayCommand(
                        async () => { await ExecuteGenerateSharesCommand(); }));
            }

        }

        public async Task ExecuteGenerateSharesCommand()
        {

            // Unlike the join command, this does not check IsBusy first, so the generate message
            // can be sent again while busy.
            IsBusy = true;
            Actor.Tell(SharesGenerationViewActorCommands.GenerateSharesCommand);

        }

        private RelayCommand joinSharesCommand;

        public RelayCommand JoinSharesCommand
        {

            get
            {
                return joinSharesCommand
                    ?? (joinSharesCommand = new RelayCommand(
                        async () => { await ExecuteJoinSharesCommand(); }));
            }

        }

        public async Task ExecuteJoinSharesCommand()
        {

            // Returns early while busy, so repeated taps send the join message only once until
            // IsBusy is cleared.
            if (IsBusy)
            {
                return;
            }

            // CanProgress is turned off before the join starts, and nothing in this method turns
            // it back on.
            CanProgress = false;

            IsBusy = true;

            Actor.Tell(SharesGenerationViewActorCommands.JoinSharesCommand);
        }

        private RelayCommand showDashboardPageCommand;


        public RelayCommand ShowDashboardPageCommand
        {

            get
            {
                return showDashboardPageCommand
                    ?? (showDashboardPageCommand = new RelayCommand(
                        () => { ExecuteShowDashboardPageCommand(); }));
            }

        }
        private void ExecuteShowDashboardPageCommand()
        {
           
            // Fresh settings are loaded for the active account instead of reusing the field read
            // in the constructor.
            var accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

            if(accountSettings.IsSharesGenerated)
            {
                // Both branches navigate with ClearStack.
                ActorSystemRefs.Navigation.NavigateTo("DashboardPage", null, NavigationType.ClearStack);
            }
            else
            {
                // The generated flag is set before AddAccount is sent, then directories are
                // created and the dashboard is opened. A later call takes the first branch and
                // only navigates.
                accountSettings.IsSharesGenerated = true;
                ActorSystemRefs.AccountManager.Tell(new AddAccount(ActorSystemRefs.ActiveAccount, accountSettings.TenantName, accountSettings.DeviceId));
                SharedUtils.CreateDirectories();
                ActorSystemRefs.Navigation.NavigateTo("DashboardPage", null, NavigationType.ClearStack);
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
