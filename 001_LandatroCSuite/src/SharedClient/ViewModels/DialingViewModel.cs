/*
 * Backs the dialing and in-call screen with bindable call state (duration, status text, caller
 * name, speaker and mute images, and answer, timeout, close and termination flags) and commands
 * for speaker, mute, hang-up and call rating. The constructor spawns a DialingViewActor, hands it
 * this view model and the audio service, and tells it at once to load its state data. User
 * commands become messages either to that actor or to the shared VoIP call manager actor, which
 * handles ringtone stopping and call ratings. OnAppearing subscribes the view actor to calls on
 * the call manager, and OnDisappearing unsubscribes it.
 */
using System;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Services;
using Landatro.CSuite.SharedClient.Services.VOIP;
using GalaSoft.MvvmLight.Command;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using System.Threading.Tasks;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
namespace Landatro.CSuite.SharedClient.ViewModels
{
    public partial class DialingViewModel : BaseViewModel
    {
        /// <summary>
        /// Null when the constructor is called without an argument; it is only passed on to the
        /// view actor and never used directly by this class.
        /// </summary>
        readonly IAudioService audioService;
        string callDuration;
        bool canProgress;
        public const string CanProgressPropertyName = "CanProgress";

        bool isDialingScreenClose;
        bool isCallScreenClose;
        bool isCallAnswered;
        bool isFlag;
        string imgSpeakerSource;
        string imgMuteSource;
        string displayUsername;
        string dialStatusText;
        string modeOfCall;
        bool isCallTimeout;


        public DialingViewModel(IAudioService _audioService = null)
        {
            callDuration = string.Empty;
            imgSpeakerSource = string.Empty;
            imgMuteSource = string.Empty;
            displayUsername = string.Empty;
            // The only text field that starts non-empty, so the status line reads "Calling" before
            // anything else sets it.
            dialStatusText = "Calling";
            modeOfCall = string.Empty;
            audioService = _audioService;
            // The synchronized dispatcher runs the actor's messages on the synchronization context
            // of the thread that creates it, so the constructor's thread decides where the actor
            // works.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new DialingViewActor(this, audioService)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            // State loading starts as soon as the view model is built, whether or not the page has
            // appeared; call messages reach the actor only after OnAppearing subscribes it.
            Actor.Tell(ViewActorCommands.LoadStateData);
        }

        public string CallDuration
        {
            get { return callDuration; }
            set
            {
                Set("CallDuration", ref callDuration, value);
            }
        }

        public bool CanProgress
        {
            get { return canProgress; }
            set { Set(CanProgressPropertyName, ref canProgress, value); }
        }

        public bool IsDialingScreenClose
        {
            get { return isDialingScreenClose; }
            set
            {
                Set("IsDialingScreenClose", ref isDialingScreenClose, value);
            }
        }
        public bool IsCallScreenClose
        {
            get { return isCallScreenClose; }
            set
            {
                Set("IsCallScreenClose", ref isCallScreenClose, value);
            }
        }
        public bool IsCallAnswered
        {
            get { return isCallAnswered; }
            set
            {
                Set("IsCallAnswered", ref isCallAnswered, value);
            }
        }

        public string ProgressTo { get; set; }

        public bool IsFlag
        {
            get { return isFlag; }
            set
            {
                Set("IsFlag", ref isFlag, value);
            }
        }

        public string ImgSpeakerSource
        {
            get { return imgSpeakerSource; }
            set
            {
                // Trim runs before Set, so a null value throws NullReferenceException and
                // surrounding spaces never reach the binding; the other string setters below that
                // call Trim behave the same way.
                value = value.Trim();
                Set("ImgSpeakerSource", ref imgSpeakerSource, value);
            }
        }

        public string ImgMuteSource
        {
            get { return imgMuteSource; }
            set
            {
                value = value.Trim();
                Set("ImgMuteSource", ref imgMuteSource, value);
            }
        }

        public string DisplayUsername
        {
            get { return displayUsername; }
            set
            {
                value = value.Trim();
                Set("DisplayUsername", ref displayUsername, value);
            }
        }
        public string DialStatusText
        {
            get { return dialStatusText; }
            set
            {
                value = value.Trim();
                Set("DialStatusText", ref dialStatusText, value);
            }
        }
        public string ModeOfCall
        {
            get { return modeOfCall; }
            set
            {
                value = value.Trim();
                Set("ModeOfCall", ref modeOfCall, value);
            }
        }
        public bool IsCallTimeout
        {
            get { return isCallTimeout; }
            set
            {
                Set("IsCallTimeout", ref isCallTimeout, value);
            }
        }

        RelayCommand<bool> tapSpeakerCommand;
        public RelayCommand<bool> TapSpeakerCommand
        {
            get
            {
                // The command is built on the first get and cached, so every later get returns the
                // same instance; the lambda parameter IsFlag is the command argument and hides the
                // property of that name, which is set inside ExecuteTapSpeakerCommand.
                return tapSpeakerCommand ??
                    (tapSpeakerCommand =
                        new RelayCommand<bool>((IsFlag) => ExecuteTapSpeakerCommand(IsFlag)));
            }
        }

        RelayCommand<int> muteTapCommand;
        public RelayCommand<int> MuteTapCommand
        {
            get
            {
                return muteTapCommand ??
                    (muteTapCommand =
                        new RelayCommand<int>((muteValue) => ExecuteMuteTapCommand(muteValue)));
            }
        }

        Task ExecuteMuteTapCommand(int muteValue)
        {
            // The Tell runs on a thread-pool thread; the command lambda discards the returned
            // Task, so nothing waits for it or sees its outcome.
            return Task.Run(() =>
            {
                Actor.Tell(new MuteUnMuteMessage(muteValue));
            });
        }

        RelayCommand<HangUpCall> endCallCommand;
        public RelayCommand<HangUpCall> EndCallCommand
        {
            get
            {
                return endCallCommand ??
                    (endCallCommand =
                        new RelayCommand<HangUpCall>((hangupCall) => ExecuteEndCallCommand(hangupCall)));
            }
        }

        /// <summary>
        /// The hang-up goes to this view's actor and the ringtone stop goes to the call manager;
        /// these are two different actors, so the order of the two Tells does not fix the order in
        /// which they are handled.
        /// </summary>
        public void ExecuteEndCallCommand(HangUpCall hangupCall)
        {
            Actor.Tell(hangupCall);
            ActorSystemRefs.VoipCallManagerActor.Tell(new StopRingtone());
        }

        RelayCommand statisticsCommand;

        public RelayCommand StatisticsCommand
        {
            get {
                return statisticsCommand ??
                    (statisticsCommand =
                        new RelayCommand(() => ExecuteStatisticsCommand()));
            }
        }

        /// <summary>
        /// Shows nothing: the call manager's network-statistics handler keeps no statistics.
        /// </summary>
        private void ExecuteStatisticsCommand()
        {
        }

        public Task ExecuteTapSpeakerCommand(bool isFlag)
        {
            // The property is set on the caller's thread before the task starts, so the bound
            // speaker state changes at once, even if the message is handled later.
            IsFlag = isFlag;
            return Task.Run(() =>
            {
                // Any exception thrown inside the task is caught and dropped, so the returned task
                // always completes without a fault.
                try
                {

                    Actor.Tell(new SpeakerMessage(isFlag));

                }
                catch (Exception)
                {
                }
            });
        }

        public bool IsTerminationFlag
        {
            get { return isTerminationFlag; }
            set
            {
                Set("IsTerminationFlag", ref isTerminationFlag, value);
            }
        }

        public void CloseAllCallRelatedStates()
        {

        }
        bool isTerminationFlag;

        RelayCommand<bool> callRatingDontAskPrompteCommand;
        public RelayCommand<bool> CallRatingDontAskPrompteCommand
        {
            get
            {
                return callRatingDontAskPrompteCommand ??
                    (callRatingDontAskPrompteCommand =
                        new RelayCommand<bool>((IsFlag) => ExecuteCallRatingDontAskPrompteCommand(IsFlag)));
            }
        }

        void ExecuteCallRatingDontAskPrompteCommand(bool IsFlag)
        {
            // A new AccountSettings is built for the active account on every call, and the command
            // argument goes straight into IsCallRatingEnabled; this method keeps no reference to
            // the instance.
            var accountSetting = new AccountSettings(ActorSystemRefs.ActiveAccount);
            accountSetting.IsCallRatingEnabled = IsFlag;
        }


        RelayCommand<UpdateVoiceCallRating> callRatingUpdateCommand;
        public RelayCommand<UpdateVoiceCallRating> CallRatingUpdateCommand
        {
            get
            {
                return callRatingUpdateCommand ??
                    (callRatingUpdateCommand =
                        new RelayCommand<UpdateVoiceCallRating>((callRating) => ExecuteCallRatingUpdateCommand(callRating)));
            }
        }

        void ExecuteCallRatingUpdateCommand(UpdateVoiceCallRating callRating)
        {
            // The rating object is forwarded unchanged; this view model neither reads nor
            // validates it.
            ActorSystemRefs.VoipCallManagerActor.Tell(callRating);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // From here on, the call manager has this view's actor as a subscriber to its call
            // messages.
            ActorSystemRefs.VoipCallManagerActor.Tell(new SubscribeToCalls(Actor));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            // Tells the call manager to drop the same actor reference that OnAppearing subscribed.
            ActorSystemRefs.VoipCallManagerActor.Tell(new UnsubscribeFromCalls(Actor));
        }
    }
}
