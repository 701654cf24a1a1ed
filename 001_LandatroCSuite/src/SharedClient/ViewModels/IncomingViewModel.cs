/*
 * Backs the incoming-call screen, keeping trimmed caller and image strings plus progress and
 * termination flags for binding. Its IncomingViewActor is created with this view model on a
 * synchronized dispatcher and is asked to load state as soon as the view model exists. The actor
 * receives call events from the VoIP call manager only while the page is visible. Accepting sends
 * the actor a CallAccepted for the active account, and rejecting forwards the supplied HangUpCall
 * to it. Muting bypasses the actor and asks the call manager directly to stop the ringtone.
 */
using Akka.Actor;
using Akka.Util.Internal;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Threading.Tasks;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class IncomingViewModel : BaseViewModel
    {
        /// <summary>
        /// Uses nameof, so the notification name stays in step with the property if it is renamed.
        /// </summary>
        public const string CanProgressPropertyName = nameof(CanProgress);
        private bool canProgress = false;
        public bool CanProgress
        {
            get => canProgress;
            set => Set(CanProgressPropertyName, ref canProgress, value);
        }

        private string userId = string.Empty;
        public string UserId
        {
            get => userId;
            set
            {
                // The value is trimmed before Set compares it, so writing " abc " when "abc" is
                // already stored raises no notification. Assigning null throws because Trim is
                // called on it, and the same holds for the other trimmed string properties below.
                value = value.Trim();
                Set(() => UserId, ref userId, value);
            }
        }
        /// <summary>
        /// Plain auto-property, so writing it raises no change notification.
        /// </summary>
        public string ProgressTo { get; set; }
        private string imgRingtoneSilentSource = string.Empty;
        public string ImgRingtoneSilentSource
        {
            get => imgRingtoneSilentSource;
            set { value = value.Trim(); Set(() => ImgRingtoneSilentSource, ref imgRingtoneSilentSource, value); }
        }
        private string imgRejectWithMsgSource = string.Empty;
        public string ImgRejectWithMsgSource
        {
            get => imgRejectWithMsgSource;
            set { value = value.Trim(); Set(() => ImgRejectWithMsgSource, ref imgRejectWithMsgSource, value); }
        }
        private string displayUsername = string.Empty;
        public string DisplayUsername
        {
            get => displayUsername;
            set { value = value.Trim(); Set(() => DisplayUsername, ref displayUsername, value); }
        }

        private string username = string.Empty;
        public string Username
        {
            get => username;
            set { value = value.Trim(); Set(() => Username, ref username, value); }
        }

        private bool isTerminationFlag = false;
        public bool IsTerminationFlag
        {
            get => isTerminationFlag;
            set => Set(() => IsTerminationFlag, ref isTerminationFlag, value);
        }

        private bool isCallScreenClose = false;
        public bool IsCallScreenClose
        {
            get => isCallScreenClose;
            set => Set(() => IsCallScreenClose, ref isCallScreenClose, value);
        }

        public IncomingViewModel()
        {
            // Load is requested right after the actor is created, so state starts loading before
            // the page appears.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new IncomingViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(ViewActorCommands.LoadStateData);
        }

        private RelayCommand<string> acceptCallCommand;
        public RelayCommand<string> AcceptCallCommand
        {
            get
            {
                // The command parameter, sid, is passed unchanged into CallAccepted together with
                // the active account.
                return acceptCallCommand ?? (acceptCallCommand = new RelayCommand<string>((sid) => ExecuteAcceptCallCommand(sid)));
            }
        }

        private RelayCommand<HangUpCall> rejectCallCommand;
        public RelayCommand<HangUpCall> RejectCallCommand
        {
            get
            {
                return rejectCallCommand ?? (rejectCallCommand = new RelayCommand<HangUpCall>(async (hangupCall) => await ExecuteRejectCallCommand(hangupCall)));
            }
        }

        public void ExecuteAcceptCallCommand(string sid)
        {
            Actor.Tell(new CallAccepted(sid, ActorSystemRefs.ActiveAccount));
        }

        private RelayCommand muteIncomingRingtoneCommand;
        public RelayCommand MuteIncomingRingtoneCommand
        {
            get
            {
                return muteIncomingRingtoneCommand ?? (muteIncomingRingtoneCommand = new RelayCommand(async () => await ExecuteMuteIncomingRingtoneCommand()));
            }
        }

        public Task ExecuteMuteIncomingRingtoneCommand()
        {
            // The Tell runs on a thread-pool thread, and any exception it raises there is caught
            // and ignored, so the returned task always completes successfully.
            return Task.Run(() =>
            {
                try
                {
                    ActorSystemRefs.VoipCallManagerActor.Tell(new StopRingtone());
                }
                catch (Exception ex)
                { }
            });
        }

        public Task ExecuteRejectCallCommand(HangUpCall hangupCall)
        {
            // Forwarding happens on a thread-pool thread. Because Tell only queues the message,
            // the awaiting command lambda resumes once the HangUpCall is queued, not once the call
            // has ended.
            return Task.Run(() =>
            {
                Actor.Tell(hangupCall);
            });
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // The subscription lasts only while the page is visible; OnDisappearing sends the
            // matching unsubscribe.
            ActorSystemRefs.VoipCallManagerActor.Tell(new SubscribeToCalls(Actor));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            ActorSystemRefs.VoipCallManagerActor.Tell(new UnsubscribeFromCalls(Actor));
        }
    }
}
