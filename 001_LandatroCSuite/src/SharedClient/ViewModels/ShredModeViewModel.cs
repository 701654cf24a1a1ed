namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Akka.Actor;
    using Landatro.CSuite.SharedClient.Helpers;
    using Landatro.CSuite.SharedClient.Messages;
    using Landatro.CSuite.SharedClient.UIViewActors;
    using GalaSoft.MvvmLight.Command;

    /// <summary>
    /// Settings screen for automatic shredding. Each instance spawns its own view actor, which
    /// drives loading, shredding and progress reporting.
    /// </summary>
    public class ShredModeViewModel : BaseViewModel
    {
        public AccountSettings accountSettings;

        /// <summary>
        /// The state of the CanProgress property.
        /// </summary>
        private bool canProgress;

        /// <summary>
        /// The <see cref="CanProgress" /> property's name.
        /// </summary>
        public const string CanProgressPropertyName = "CanProgress";

        /// <summary>
        /// The state of the ShredMode property.
        /// </summary>
        private bool shredMode;

        /// <summary>
        /// The <see cref="ShredEnabled" /> property's name.
        /// </summary>
        public const string ShredEnabledPropertyName = "ShreddedEnabled";

        /// <summary>
        /// The state of the ShredMessagesMode property.
        /// </summary>
        private bool shredMessagesMode;

        /// <summary>
        /// The <see cref="ShredMessagesEnabled" /> property's name.
        /// </summary>
        public const string ShredMessagesEnabledPropertyName = "ShredMessagesEnabled";

        /// <summary>
        /// Raised with DeletedMessageCount, so it matches that property's actual name.
        /// </summary>
        public const string ShredDeletedCountPropertyName = "DeletedMessageCount";

        /// <summary>
        /// Raised with IsShreddingDone, so it matches that property's actual name.
        /// </summary>
        public const string ShredDeleteddingDonePropertyName = "IsShreddingDone";

        /// <summary>
        /// The state of the ShredCallHistoryMode property.
        /// </summary>
        private bool shredCallHistoryMode;

        /// <summary>
        /// The <see cref="ShredCallHistoryEnabled" /> property's name.
        /// </summary>
        public const string ShredCallHistoryEnabledPropertyName = "ShredCallHistoryEnabled";

        /// <summary>
        /// The state of the ShredMailMode property.
        /// </summary>
        private bool shredMailMode;

        /// <summary>
        /// The <see cref="ShredMailEnabled" /> property's name.
        /// </summary>
        public const string ShredMailEnabledPropertyName = "ShredMailEnabled";

        /// <summary>
        /// The state of the ShredFilesMode property.
        /// </summary>
        private bool shredFilesMode;

        /// <summary>
        /// The <see cref="ShredFilesEnabled" /> property's name.
        /// </summary>
        public const string ShredFilesEnabledPropertyName = "ShredFilesEnabled";

        /// <summary>
        /// The state of the ShredNotesMode property.
        /// </summary>
        private bool shredNotesMode;

        /// <summary>
        /// The <see cref="ShredNotesEnabled" /> property's name.
        /// </summary>
        public const string ShredNotesEnabledPropertyName = "ShredNotesEnabled";

        /// <summary>
        /// The state of the ShredMessageCount property.
        /// </summary>
        private int shredMessageCount;

        private int deletedMessageCount;

        private bool isShreddingDone;

        /// <summary>
        /// Bound for display only. It is written through NextShredInterval and never read here.
        /// </summary>
        private int nextShredInterval;

        private RelayCommand<ShredModeType> shredModeCommand;

        private RelayCommand stopShreddingCommand;

        public ShredModeViewModel()
        {
            // Settings are bound to the account active at construction time. Switching accounts
            // later does not rebind this instance.
            accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            // The synchronized dispatcher runs the actor on the UI synchronization context, so the
            // actor can set bindable properties on this view model directly.
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props
                .Create(() => new ShredModeViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            // Requests the initial state from the actor. The actor must exist first, so this call
            // has to follow its creation.
            Actor.Tell(ShredModeViewActorCommands.LoadStateData);
        }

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
        /// Gets or sets the MessageShredDays property.
        /// </summary>
        public int MessageShredDays { get; set; }

        /// <summary>
        /// Gets or sets the CallHistoryShredDays property.
        /// </summary>
        public int CallHistoryShredDays { get; set; }

        /// <summary>
        /// Gets or sets the EmailShredDays property.
        /// </summary>
        public int EmailShredDays { get; set; }

        /// <summary>
        /// Gets or sets the FilesShredDays property.
        /// </summary>
        public int FilesShredDays { get; set; }

        /// <summary>
        /// Gets or sets the NotesShredDays property.
        /// </summary>
        public int NotesShredDays { get; set; }

        /// <summary>
        /// Gets or sets the ShredMessageCount property.
        /// </summary>
        public int ShredMessageCount
        {
            get
            {
                return shredMessageCount;
            }

            set
            {
                Set<int>(nameof(ShredMessageCount), ref shredMessageCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the DeletedMessageCount property.
        /// </summary>
        public int DeletedMessageCount
        {
            get
            {
                return deletedMessageCount;
            }

            set
            {
                Set<int>(ShredDeletedCountPropertyName, ref deletedMessageCount, value);
            }
        }

        /// <summary>
        /// Notified under ShredEnabledPropertyName; the screen then sets its switch from
        /// IsShredModeEnabled.
        /// </summary>
        public bool ShreddedEnabled => IsShredModeEnabled;

        /// <summary>
        /// Gets or sets the ShredMode property.
        /// </summary>
        public bool IsShredModeEnabled
        {
            get
            {
                return shredMode;
            }

            set
            {
                if (value != accountSettings.IsShredEnabled)
                {
                    accountSettings.IsShredEnabled = value;
                }

                Set(nameof(IsShredModeEnabled), ref shredMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the ShredMessagesMode property.
        /// </summary>
        public bool IsShredMessagesModeEnabled
        {
            get
            {
                return shredMessagesMode;
            }

            set
            {
                if (value != accountSettings.IsShredMessagesEnabled)
                {
                    accountSettings.IsShredMessagesEnabled = value;
                }

                Set(nameof(IsShredMessagesModeEnabled), ref shredMessagesMode, value);
            }
        }

        /// <summary>
        /// Gets or sets the ShredFilesMode property.
        /// </summary>
        public bool IsShredFilesModeEnabled
        {
            get
            {
                return shredFilesMode;
            }

            set
            {
                if (value != accountSettings.IsShredFilesEnabled)
                {
                    accountSettings.IsShredFilesEnabled = value;
                }

                Set(nameof(IsShredFilesModeEnabled), ref shredFilesMode, value);
            }
        }

        public bool IsShreddingDone
        {
            get
            {
                return isShreddingDone;
            }

            set
            {
                Set<bool>(ShredDeleteddingDonePropertyName, ref isShreddingDone, value);
            }
        }

        public int NextShredInterval
        {
            get
            {
                return nextShredInterval;
            }

            set
            {
                Set<int>(nameof(NextShredInterval), ref nextShredInterval, value);
            }
        }

        /// <summary>
        /// Gets the ShredModeCommand.
        /// </summary>
        public RelayCommand<ShredModeType> ShredModeCommand
        {
            get
            {
                return shredModeCommand
                    ?? (shredModeCommand = new RelayCommand<ShredModeType>(selectedtype =>
                    {
                        ExecuteShredModeCommand(selectedtype);
                    }));
            }
        }

        /// <summary>
        /// Method to execute the Shred Mode command.
        /// </summary>
        private void ExecuteShredModeCommand(ShredModeType selectedtype)
        {
            // Repeated taps while a shred request is being dispatched are dropped rather than
            // queued.
            if (IsBusy)
            {
                return;
            }

            // Busy covers only the synchronous dispatch of the request. The deletion itself runs
            // later inside the actor.
            using (this.BusyContext())
            {
                switch (selectedtype)
                {
                    case ShredModeType.Message:
                        {
                            // Converts the configured day count into the cutoff date. Messages
                            // older than this date are the ones to delete.
                            var chatfromDate = SharedUtils.GetDateTimeFromShredDays(accountSettings.MessagesShredDays);
                            // Deletion runs in the actor. Progress comes back through
                            // DeletedMessageCount and IsShreddingDone.
                            Actor.Tell(new DeleteShreddedMessages(chatfromDate));
                        }
                        break;
                    case ShredModeType.Files:
                        {
                            var cnt = accountSettings.FilesShredDays;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the StopShreddingCommand.
        /// </summary>
        public RelayCommand StopShreddingCommand
        {
            get
            {
                return stopShreddingCommand
                    ?? (stopShreddingCommand = new RelayCommand(() =>
                    {
                        ExecuteStopShreddingCommand();
                    }));
            }
        }

        /// <summary>
        /// Method to execute the Stop Shredding command.
        /// </summary>
        private void ExecuteStopShreddingCommand()
        {
            // Fire-and-forget request. The actor decides whether anything is in progress to stop.
            Actor.Tell(new StopShredding());
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Shred notifications from the account manager reach this screen only while it is
            // visible.
            ActorSystemRefs.AccountManager.Tell(new SubscribeToShredMessage(Actor));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Must pair with the subscribe in OnAppearing, or the account manager keeps sending to
            // this actor after the screen is gone.
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeToShredMessage(Actor));
        }
    }
}
