/*
 * Drives the in-call screen for a voice call whose details arrive as a serialized InCall message.
 * OnCreate reads that message, fills in the caller views, and wires buttons, headset and GSM
 * events to the DialingViewModel commands. It then starts a 55-second ringing countdown. When the
 * shared call status turns Answered, the countdown hands over to a one-second timer that shows the
 * elapsed call time. A proximity sensor toggles a screen-off wake lock while the phone is at the
 * ear. OnStop, OnDestroy and the end-call paths reset the audio mode and stop both timers.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Droid;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using Util = Landatro.CSuite.Droid.Util;
using Landatro.CSuite.SharedClient.Models;
using System.ComponentModel;
using Landatro.CSuite.SharedClient.Services.VOIP;
using System.Linq;
using Android.Hardware;
using Android.Content.PM;
using Debug = Android.Util.Log;

namespace Landatro
{
    /// <summary>
    /// Portrait only and single-instance, so a new call intent reuses this screen instead of
    /// stacking another one; it is also kept out of the recents list.
    /// </summary>
    [Activity(Theme = "@style/CallTheme", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance, ExcludeFromRecents = true)]
    public class CallInProgressActivity : CSuite.Droid.BaseActivity, ISensorEventListener
    {
        ImageView callerImageView;
        Button endCallButton;
        /// <summary>
        /// Read only by code outside this file, if at all; the mute state is tracked through
        /// isMuted and the mute toggle.
        /// </summary>
        bool isMute = false;
        private Android.Support.V7.Widget.Toolbar toolBar;
        private TextView callDuration;
        /// <summary>
        /// Runs once a second after the call is answered and refreshes the elapsed-time label. Null
        /// means no answered call is being timed.
        /// </summary>
        private System.Timers.Timer callTimer;
        public int callTime;
        private ImageButton ibInfo;
        private DialingViewModel dialingViewModel;
        private PopupWindow windowPopup;
        private ListView currentUsersListView;
        /// <summary>
        /// Mute state in the 1/0 form that MuteTapCommand takes.
        /// </summary>
        private int isMuted;
        private bool isSpeaker;
        private ToggleButton merge, speaker, swap, mute;
        private ImageButton message, video, bluetooth, hold, addCall;
        private PowerManager powerManager;
        /// <summary>
        /// Screen-off wake lock driven by the proximity sensor. It is not reference-counted, so one
        /// Release undoes any number of Acquire calls.
        /// </summary>
        private PowerManager.WakeLock proximityWakeLock;
        /// <summary>
        /// Activities whose wake lock follows the sensor. The sensor listener is registered only
        /// while this set is non-empty.
        /// </summary>
        private readonly HashSet<Activity> proximityDependentActivities = new HashSet<Activity>();
        private SensorManager smanager;
        /// <summary>
        /// Last nearby/far result from the sensor. It is replayed to activities that join after the
        /// sensor is already running.
        /// </summary>
        bool lastproximitySensorValueNearby;
        Sensor sensor;
        private AudioManager amanager;
        private TextView name;
        private Dialog dialog;
        private RatingBar callRatingBar;
        private string accountId = string.Empty;
        private InCall incallMessage;
        public const string CallArgs = "CallArgs";
        /// <summary>
        /// Last formatted elapsed time, such as "02:15". It is reused when the network-state
        /// handler restores the label.
        /// </summary>
        private string time = string.Empty;
        private AccountSettings accountSettings;
        /// <summary>
        /// Ringing countdown timer that ticks every second until the call is answered, fails or
        /// times out. Null once it has been torn down after an answer or hang-up.
        /// </summary>
        private System.Timers.Timer _timer;
        private BroadcastReceivers.MediaButtonBroadcastReceiver callacceptrejectreceiver;
        private ComponentName componentName;
        private string conferenceMembersNames = string.Empty;
        private string friendId = string.Empty;
        /// <summary>
        /// Seconds left in the ringing countdown, decremented on the UI thread.
        /// </summary>
        private int _countSeconds;
        protected override int LayoutResource => Resource.Layout.calling_layout;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The Secure flag blocks screenshots and screen recording of the call screen.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            // Lets the call screen appear over the lock screen, wake the display and keep it on
            // during the call.
            Window.AddFlags(WindowManagerFlags.DismissKeyguard | WindowManagerFlags.ShowWhenLocked | WindowManagerFlags.TurnScreenOn | WindowManagerFlags.KeepScreenOn);

            // The normal launch path passes the call as a JSON string extra under "InCallArgs".
            if (Intent.GetStringExtra("InCallArgs") != null)
            {
                incallMessage = JsonConvert.DeserializeObject<InCall>(Intent.GetStringExtra("InCallArgs"));
                accountId = incallMessage.AccountId;
            }
            else
            {
                // Fallback for case that Intent was recreated as a result of android OS needing memory
                var args = Landatro.CSuite.Droid.LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
                // The first element of the stored parameter array is expected to be the InCall
                // message; if no parameters were stored, incallMessage stays null and the activity
                // finishes further down.
                if (args != null)
                {
                    incallMessage = args[0] as InCall;
                    accountId = incallMessage.AccountId;
                }
            }

            // Account-scoped settings supply the call-rating and passcode switches used later.
            accountSettings = new AccountSettings(accountId);
            dialingViewModel = new DialingViewModel(null);
            amanager = (AudioManager)GetSystemService(Context.AudioService);
            powerManager = (PowerManager)GetSystemService(Context.PowerService);
            // Reads the PowerManager's PROXIMITY_SCREEN_OFF_WAKE_LOCK constant through Java
            // reflection on the static field, then passes its integer value as wake-lock flags.
            int proximityScreenOffWakeLock = powerManager.Class.GetField("PROXIMITY_SCREEN_OFF_WAKE_LOCK").GetInt(null);
            proximityWakeLock = powerManager.NewWakeLock((WakeLockFlags)proximityScreenOffWakeLock, Resources.GetString(Resource.String.callHelper));
            // Without reference counting, repeated Acquire calls from repeated "near" readings are
            // undone by a single Release.
            proximityWakeLock.SetReferenceCounted(false);
            callerImageView = FindViewById<ImageView>(Resource.Id.imageView);
            endCallButton = FindViewById<Button>(Resource.Id.button_endCall);
            name = FindViewById<TextView>(Resource.Id.tvName);
            callDuration = FindViewById<TextView>(Resource.Id.tvDuration);
            merge = FindViewById<ToggleButton>(Resource.Id.merge_button);
            addCall = FindViewById<ImageButton>(Resource.Id.addcall_button);
            swap = FindViewById<ToggleButton>(Resource.Id.Swap_Button);
            speaker = FindViewById<ToggleButton>(Resource.Id.Speaker_button);
            mute = FindViewById<ToggleButton>(Resource.Id.Mute_button);
            message = FindViewById<ImageButton>(Resource.Id.Message_button);
            video = FindViewById<ImageButton>(Resource.Id.video_button);
            ibInfo = FindViewById<ImageButton>(Resource.Id.imagebuttonCallStatus);

            if (incallMessage != null)
            {
                switch (incallMessage.VoiceCallType)
                {
                    case VoiceCallType.OneToOne:
                        ibInfo.Visibility = ViewStates.Gone;
                        callerImageView.SetImageResource(Resource.Drawable.unknownPerson);

                        // Picks the other party. If this account started the call, the friend is
                        // the first recipient; otherwise the friend is the initiator.
                        if (incallMessage.Initiator == accountId)
                        {
                            friendId = incallMessage.ReceipentsIds[0];
                        }
                        else
                        {
                            friendId = incallMessage.Initiator;
                        }

                        if (!string.IsNullOrEmpty(friendId))
                        {
                            // Falls back to the generic person image when no thumbnail is cached
                            // for the friend.
                            var thumb = Util.GetProfileThumbnail(friendId, accountId);
                            if (thumb != null)
                            {
                                callerImageView.SetImageBitmap(thumb);
                            }
                            else
                            {
                                callerImageView.SetImageResource(Resource.Drawable.unknownPerson);
                            }
                        }
                        break;
                    // Group calls show a group image and enable the info button, which lists who
                    // is being called.
                    case VoiceCallType.GroupCall:
                        ibInfo.Visibility = ViewStates.Visible;

                        callerImageView.SetImageResource(Resource.Drawable.group_call);
                        break;
                }
            }

            if (incallMessage == null)
            {
                this.Finish();
                return;
            }
            else if (incallMessage.DisplayName.Length < 30)
            {
                name.Text = incallMessage.DisplayName;
            }
            else
            {
                name.Text = incallMessage.DisplayName.Substring(0, 30) + "...";
            }

            // Applies the mute state carried in the message. The toggle's CheckedChange handler is
            // attached only later, so setting Checked here does not send the command a second
            // time.
            if (incallMessage.IsMute == 1)
            {
                dialingViewModel.MuteTapCommand.Execute(1);
                mute.Checked = true;
            }
            else
                mute.Checked = false;

            // The speaker state is applied the same way, before Speaker_CheckedChange is
            // subscribed.
            if (incallMessage.IsSpeaker)
            {
                dialingViewModel.TapSpeakerCommand.Execute(true);
                speaker.Checked = true;
            }
            else
                speaker.Checked = false;

            // Removing the handler before adding it keeps it from being attached twice.
            ibInfo.Click -= ibInfo_Click;
            ibInfo.Click += ibInfo_Click;

            // Marks the shared call-screen state as in-call for code that reads SharedUtils.
            SharedUtils.CallScreenState = CallScreenState.InCall;
            callDuration.Text = dialingViewModel.CallDuration;
            // Starts the 55-second ringing countdown; OnTimedEvent then shows either missed-call
            // text or switches to the call timer.
            TimerForCall(55);
            // Overwrites the duration text set just above, so the label reads "ringing" until the
            // countdown or call timer changes it.
            callDuration.Text = GetString(Resource.String.ringing);
            endCallButton.Click += delegate
            {
                // With rating enabled, the call is hung up at once and the rating dialog stays
                // open. The screen closes only when the user cancels or submits the rating.
                if (accountSettings.IsCallRatingEnabled)
                {
                    try
                    {
                        var alert = new Android.App.AlertDialog.Builder(this);
                        var layout = this.LayoutInflater.Inflate(Resource.Layout.ask_call_rating_and_feedback, null);
                        callRatingBar = layout.FindViewById<RatingBar>(Resource.Id.voicecallRatingBar);
                        var rating_cancel = layout.FindViewById<Button>(Resource.Id.button_rating_cancel);
                        var rating_submit = layout.FindViewById<Button>(Resource.Id.rating_submit);
                        var checkboxDontAsk = layout.FindViewById<CheckBox>(Resource.Id.cbInfo);
                        alert.SetView(layout);

                        var dialog = alert.Create();
                        dialog.Show();
                        rating_cancel.Click += (sender1, e1) =>
                                              {
                                                  dialog.Dismiss();
                                                  dialog.Dispose();
                                                  this.Finish();
                                              };

                        rating_submit.Click += (sender2, e2) =>
                        {
                            dialog.Dismiss();
                            dialog.Dispose();
                            // Sends the star rating together with the call SID so the rating is
                            // tied to this call.
                            dialingViewModel.CallRatingUpdateCommand.Execute(new UpdateVoiceCallRating((float)callRatingBar.Rating, incallMessage.SID));
                            this.Finish();
                            // Ticking "don't ask" turns the rating prompt off by sending false to
                            // the prompt command.
                            if (checkboxDontAsk.Checked)
                            {
                                dialingViewModel.CallRatingDontAskPrompteCommand.Execute(false);
                            }
                               
                        };

                        // Checking the box shows a warning about disabling the rating prompt
                        // before the user submits.
                        checkboxDontAsk.CheckedChange += (sender3, e3) =>
                        {
                            checkboxDontAsk.Checked = e3.IsChecked;
                            if (checkboxDontAsk.Checked)
                            {
                                string dontAskMessage = GetString(Resource.String.CallRatingWarningMessage);

                                Util.DisplayAlertDialog(this, dontAskMessage, true, "", "Ok");

                            }
                        };


                        Callsummary_RejectCall();
                    }
                    catch (Exception ex)
                    {

                    }
                }
                else
                {
                    // With rating disabled, the call is hung up and the screen closes straight
                    // away.
                    Callsummary_RejectCall();
                    this.Finish();
                }
            };

            speaker.CheckedChange -= Speaker_CheckedChange;
            speaker.CheckedChange += Speaker_CheckedChange;

            mute.CheckedChange -= Mute_CheckedChange;
            mute.CheckedChange += Mute_CheckedChange;

            message.Click -= Message_Click;
            message.Click += Message_Click;

            // These are static events, so any earlier subscription is removed before adding, to
            // avoid the handler firing twice.
            BroadcastReceivers.GSMCallStateChanged -= GSMState_Changed;
            BroadcastReceivers.GSMCallStateChanged += GSMState_Changed;

            // Registers a media-button receiver for this package, so headset button presses reach
            // the app; RejectHeadSetEvent then hangs up the call.
            callacceptrejectreceiver = new BroadcastReceivers.MediaButtonBroadcastReceiver();
            componentName = new ComponentName(PackageName, callacceptrejectreceiver.ComponentName);
            amanager.RegisterMediaButtonEventReceiver(componentName);
            BroadcastReceivers.RejectHeadSetEvent -= CallRejectHeadSetHook_TickEvent;
            BroadcastReceivers.RejectHeadSetEvent += CallRejectHeadSetHook_TickEvent;

            dialingViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Messaging is turned off when the call belongs to an account other than the active
            // one. OnResume turns the button back on whenever a call message exists, but
            // Message_Click checks the account again itself.
            if (accountId != ActorSystemRefs.ActiveAccount)
            {
                message.Enabled = false;
            }
        }

        /// <summary>
        /// Property changes may come from any thread, so the handling is moved onto the UI thread.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(DialingViewModel.IsCallAnswered):
                        var iscallanswered = dialingViewModel.IsCallAnswered;
                        break;

                    case nameof(DialingViewModel.CanProgress):
                        // Progression status changed;
                        break;

                    // When the view model asks for the screen to close, a "GSMCallAccepted" dial
                    // status first shows a toast about the GSM call, then the activity finishes.
                    case nameof(DialingViewModel.IsCallScreenClose):
                        if (dialingViewModel.IsCallScreenClose)
                        {
                            if (dialingViewModel.DialStatusText.Equals("GSMCallAccepted"))
                            {
                                Toast.MakeText(this, GetString(Resource.String.GSMCallNotAccepted), ToastLength.Short).Show();
                            }
                            this.Finish();
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// A headset reject press hangs up and closes the screen.
        /// </summary>
        void CallRejectHeadSetHook_TickEvent(object sender, EventArgs e)
        {
            Callsummary_RejectCall();
            this.Finish();
        }

        private void Callsummary_RejectCall(float callRating = 0f)
        {
            EndCall();
        }

        /// <summary>
        /// Turns the speaker off, stops both timers and sends a hang-up command with reason
        /// CancelCall for this call's SID and account.
        /// </summary>
        private void EndCall()
        {
            try
            {
                // Resetting the speaker here keeps the phone from staying in speaker mode after
                // the call.
                if (amanager != null)
                {
                    if (amanager.SpeakerphoneOn)
                    {
                        amanager.Mode = Mode.Current;
                        amanager.SpeakerphoneOn = false;
                    }
                }

                if (callTimer != null)
                {
                    callTimer.Stop();
                    callTimer = null;
                }

                if (_timer != null)
                {
                    _timer.Stop();
                    _timer.Enabled = false;
                    _timer.Dispose();
                    _timer = null;
                }

                dialingViewModel.EndCallCommand.Execute(new HangUpCall(incallMessage.SID, true, CallDisconnectedReason.CancelCall, accountId));
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// When the argument is false, the call timer pauses and a network warning replaces the
        /// duration. When it is true, the timer restarts and the last formatted time is shown
        /// again.
        /// </summary>
        void NetworkConnectionStateChanged(bool isnetworklost)
        {
            RunOnUiThread(() =>
            {
                if (!isnetworklost)
                {
                    if (callTimer != null)
                    {
                        callTimer.Stop();
                    }

                    callDuration.Text = GetString(Resource.String.NetworkCheckWarning);
                }
                else
                {
                    if (callTimer != null)
                    {
                        callTimer.Start();
                        callDuration.Text = GetString(Resource.String.accepted) + time;
                    }
                }
            });
        }

        /// <summary>
        /// Opens a conversation with the other party of a one-to-one call. It does this only when
        /// the call belongs to the active account and the initiator is known.
        /// </summary>
        void Message_Click(object sender, EventArgs e)
        {
            if (accountId == ActorSystemRefs.ActiveAccount &&
                incallMessage != null &&
                !string.IsNullOrEmpty(incallMessage.Initiator) && incallMessage.VoiceCallType == VoiceCallType.OneToOne)
            {
                var intMessage = new Intent(this, typeof(Landatro.CSuite.Droid.ConversationActivity));

                // Uses the same rule as OnCreate for finding the friend: the first recipient if
                // this account started the call, otherwise the initiator.
                if (incallMessage.Initiator == accountId)
                {
                    intMessage.PutExtra("friendId", incallMessage.ReceipentsIds[0]);
                }
                else
                {
                    intMessage.PutExtra("friendId", incallMessage.Initiator);
                }

                // Tags the conversation as opened from the call screen.
                intMessage.PutExtra("ViewOpenedFrom", "Call");
                StartActivity(intMessage);
            }
        }

        private void VoiceClient_ConferenceCallAccepted(JingleEvent jev)
        {
            RunOnUiThread(() =>
            {
            });
        }

        /// <summary>
        /// Starts a one-second timer that counts down from the given number of seconds. Each tick
        /// goes to OnTimedEvent.
        /// </summary>
        public void TimerForCall(int seconds)
        {
            _timer = new System.Timers.Timer();
            _timer.Interval = 1000;
            _timer.Elapsed -= OnTimedEvent;
            _timer.Elapsed += OnTimedEvent;
            _countSeconds = seconds;
            _timer.Enabled = true;
        }

        /// <summary>
        /// Each tick runs on the UI thread, so _countSeconds and the views are touched from one
        /// thread only.
        /// </summary>
        private void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                _countSeconds--;

                // Runs when the countdown reaches zero or the shared status reports a failed call.
                // The ringing timer is stopped and disposed, and the label shows the missed-call
                // text. For example, TimerForCall(55) reaches zero on the 55th tick.
                if (_countSeconds == 0 || SharedUtils.CurrentCallStatus == CallStatus.CallFailed)
                {
                    if (_timer != null)
                    {
                        _timer.Stop();
                        _timer.Enabled = false;
                        _timer.Dispose();
                    }

                    _countSeconds = 0;
                    String callstatus = GetString(Resource.String.missedcall);

                    callDuration.Text = callstatus;
                }

                // On answer, the ringing timer is torn down and nulled. The start tick is stored
                // in Util.CallTime, a new one-second callTimer drives DisplayTimeEvent, and audio
                // switches to in-communication mode.
                if (SharedUtils.CurrentCallStatus == CallStatus.Answered)
                {
                    if (_timer != null)
                    {
                        _timer.Stop();
                        _timer.Enabled = false;
                        _timer.AutoReset = false;
                        _timer.Dispose();
                        _timer = null;
                    }

                    Util.CallTime = System.Environment.TickCount;
                    callTimer = new System.Timers.Timer();
                    callTimer.Elapsed -= DisplayTimeEvent;
                    callTimer.Elapsed += DisplayTimeEvent;
                    callTimer.Interval = 1000;
                    callTimer.Start();
                    amanager.Mode = Mode.InCommunication;
                }
            });
        }

        /// <summary>
        /// Shows whom the call is to, using the call's display name.
        /// </summary>
        void ibInfo_Click(object sender, EventArgs e)
        {
            string displayCallingInfo = GetString(Resource.String.CallingTo) + incallMessage.DisplayName;
            Util.DisplayAlertDialog(this, displayCallingInfo, true, string.Empty);
        }

        /// <summary>
        /// Notification service for GSM call .
        /// The state of a phone call has been updated.
        /// </summary>
        void GSMState_Changed()
        {
            //// More orless you have lost the call , so reset the audio mode . //whether the call will be rejected or not  , it doesnot matter.
            if (amanager != null)
            {
                // Speaker mode is reset because the call is being ended by the GSM event.
                if (amanager.SpeakerphoneOn)
                {
                    amanager.Mode = Mode.Current;
                    amanager.SpeakerphoneOn = false;
                }
            }

            // Hangs up with reason GSMCallAccepted and then closes the screen, whatever the GSM
            // state change was.
            dialingViewModel.EndCallCommand.Execute(new HangUpCall(incallMessage.SID, true, CallDisconnectedReason.GSMCallAccepted, accountId));
            this.Finish();
        }

        private void EnableMergeSwap()
        {
        }

        /// <summary>
        /// Runs on the timer's thread, not the UI thread. Only the label update is posted to the UI
        /// thread.
        /// </summary>
        private void DisplayTimeEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Enabled = false;
                _timer.Dispose();
            }

            // Elapsed time is measured against the tick count saved when the call was answered.
            // For example, 3,725,000 ms gives 3725 s, 62 minutes and 5 s, which the hours branch
            // turns into "01:02:05". 125,000 ms gives "02:05".
            var milliSeconds = System.Environment.TickCount - Util.CallTime;
            var seconds = milliSeconds / 1000;
            var minutes = seconds / 60;
            var secondsString = seconds % 60;

            if (minutes >= 60)
            {
                var hours = minutes / 60;
                minutes %= 60;
                time = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + secondsString.ToString("00");
            }
            else
            {
                time = minutes.ToString("00") + ":" + secondsString.ToString("00");
            }

            // The label is updated only while callTimer is set, so a tick that lands after EndCall
            // nulls it does not rewrite the text.
            if (callTimer != null)
            {
                RunOnUiThread(() =>
                {
                    callDuration.Text = GetString(Resource.String.accepted) + time;
                });
            }
        }

        private void VoiceClient_CallDisconnected(string toUser, CallDisconnectedReason reasonForDisconnectedCall)
        {
        }

        private void Merge_Click(object sender, EventArgs e)
        {
        }

        private void Swap_Click(object sender, EventArgs e)
        {
        }

        private void AddCall_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handle menus
        /// </summary>
        /// <param name="menu">Menu.</param>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            return true;
        }

        /// <summary>
        /// Closes the caller-list popup if one is showing.
        /// </summary>
        private void Util_PopActiveCallerListWindowDeclineChanged()
        {
            if (windowPopup != null)
            {
                windowPopup.Dismiss();
            }
        }
        /// <summary>
        /// Puts audio back in normal mode. If passcode is enabled, it requires the passcode again.
        /// Then it detaches the static event handlers, releases the proximity wake lock and sensor,
        /// and disposes both timers.
        /// </summary>
        protected override void OnDestroy()
        {
            amanager.Mode = Mode.Normal;

            // Paired with OnResume, which clears AskPasscode while the call screen is visible.
            if (accountSettings != null && accountSettings.IsTurnPasscodeEnable)
            {
                Util.AskPasscode = true;
            }

            if (amanager != null)
            {
                if (amanager.SpeakerphoneOn)
                {
                    amanager.Mode = Mode.Current;
                    amanager.SpeakerphoneOn = false;
                }
            }

            BroadcastReceivers.GSMCallStateChanged -= GSMState_Changed;
            // Drops this activity from the proximity set, releases the wake lock and unregisters
            // the sensor if no activity still needs it.
            StopProximitySensor(this, this);
            proximityWakeLock = null;
            BroadcastReceivers.RejectHeadSetEvent -= CallRejectHeadSetHook_TickEvent;

            if (callTimer != null)
            {
                callTimer.Stop();
                callTimer.Dispose();
                callTimer = null;
            }

            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }

            if (dialingViewModel != null)
            {
                // Lets the view model stop its own work now that the screen is gone.
                dialingViewModel.OnDisappearing();
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Raises the configuration changed event.
        /// </summary>
        /// <param name="newConfig">New config.</param>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                toolBar.Visibility = ViewStates.Gone;
            }
            else
            {
                toolBar.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Both branches set the mode to Mode.Current before switching the speakerphone. The view
        /// model is then told the speaker state the AudioManager actually reports.
        /// </summary>
        private void Speaker_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // To set the speaker.
            if (e.IsChecked)
            {
                amanager.Mode = Mode.Current;
                amanager.SpeakerphoneOn = true;
            }
            else
            {
                amanager.Mode = Mode.Current;
                amanager.SpeakerphoneOn = false;
            }
            dialingViewModel.TapSpeakerCommand.Execute(amanager.SpeakerphoneOn);
        }


        /// <summary>
        /// Turns the toggle's bool into the 1/0 value that MuteTapCommand takes.
        /// </summary>
        private void Mute_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                isMuted = 1;
            }
            else
            {
                isMuted = 0;
            }
            dialingViewModel.MuteTapCommand.Execute(isMuted);
        }

        /// <summary>
        /// Overridden with an empty body, so the back button cannot dismiss the call screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        protected override void OnResume()
        {
            // Cleared before base.OnResume runs, so no passcode is asked while the call screen is
            // shown.
            Util.AskPasscode = false;
            base.OnResume();
            if (dialingViewModel != null)
            {
                dialingViewModel.OnAppearing();
            }

            if (incallMessage != null)
            {
                message.Enabled = true;
                message.SetBackgroundResource(Resource.Drawable.btn_call_button);
            }

            // Starts the proximity sensor when there is no wake lock or it is not held.
            // StartProximitySensor itself returns early if this activity is already registered.
            if (proximityWakeLock == null)
            {
                StartProximitySensor(this, this);
            }
            else if (!proximityWakeLock.IsHeld)
            {
                StartProximitySensor(this, this);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Finishes only when neither the ringing countdown nor the call timer exists, so leaving
        /// the screen during ringing or an active call keeps the activity alive.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();         
            if (callTimer == null && _timer == null)
            {
                amanager.Mode = Mode.Normal;
                this.Finish();
            }
        }

        /// <summary>
        /// Treats readings below 4.001 cm as near, or below the sensor's maximum range when that is
        /// smaller. For example, with a range of 5, a reading of 3 is near. With a range of 1, a
        /// reading of 1 is far and 0 is near.
        /// </summary>
        public bool IsProximitySensorNearby(SensorEvent sensorevent) // Maximum threshold is 4 cm
        {
            float threshhold = 4.001f;

            float distanceInCm = sensorevent.Values[0];
            float maxDistance = sensorevent.Sensor.MaximumRange;
            if (maxDistance <= threshhold)
                threshhold = maxDistance;

            return distanceInCm < threshhold;
        }
        /// <summary>
        /// Required by ISensorEventListener; accuracy changes are not used.
        /// </summary>
        public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {
        }

        /// <summary>
        /// Stores the near/far result and pushes it to every registered activity.
        /// </summary>
        public void OnSensorChanged(SensorEvent e) // greater than a threshhold is not near .
        {
            lastproximitySensorValueNearby = IsProximitySensorNearby(e);
            ProximityNearByChanged();
        }

        public void ProximityNearByChanged()
        {
            bool nearby = lastproximitySensorValueNearby;
            foreach (Activity activity in proximityDependentActivities)
            {
                SimulateProximitySensorNearby(activity, nearby);
            }
        }

        /// <summary>
        /// Registers this activity as the sensor listener only when the set is empty. A later
        /// activity instead gets the last known "near" state applied at once. An activity already
        /// in the set is ignored.
        /// </summary>
        public void StartProximitySensor(Activity activity, ISensorEventListener listener)
        {
            if (proximityDependentActivities.Contains(activity))
            {
                Debug.Info("Landatro", "Proximity sensor already active for " + activity.LocalClassName);
                return;
            }
            if (proximityDependentActivities.Count == 0)
            {
                smanager = (SensorManager)GetSystemService(Context.SensorService);
                sensor = smanager.GetDefaultSensor(SensorType.Proximity);

                if (sensor != null)
                {
                    // The listener uses the UI delivery rate, which is enough for near/far
                    // changes.
                    if (smanager != null)
                        smanager.RegisterListener(this, sensor, SensorDelay.Ui);

                    Debug.Info("Landatro", "Proximity sensor detected,registering ");
                }
            }
            else if (lastproximitySensorValueNearby)
            {
                SimulateProximitySensorNearby(activity, true);
            }
            proximityDependentActivities.Add(activity);
        }

        /// <summary>
        /// Removes the activity and releases its wake lock first. Once no activity remains, the
        /// sensor listener is unregistered and the stored near state is reset to far.
        /// </summary>
        public void StopProximitySensor(Activity activity, ISensorEventListener listener)
        {
            proximityDependentActivities.Remove(activity);
            SimulateProximitySensorNearby(activity, false);
            if (proximityDependentActivities.Count == 0)
            {
                // It is important to unregister the sensor when not needed - if you don't the battery will be drained
                if (smanager != null)
                    smanager.UnregisterListener(this);
                lastproximitySensorValueNearby = false;
            }
        }

        /// <summary>
        /// "Near" acquires the screen-off wake lock if it is not held, and "far" releases it if it
        /// is held. Each call is a no-op once the wake lock has been nulled in OnDestroy.
        /// </summary>
        public void SimulateProximitySensorNearby(Activity activity, bool nearby)
        {
            // The window attributes are read here and assigned back at the end of the method.
            Window window = activity.Window;
            WindowManagerLayoutParams windowAttributes = window.Attributes;

            if (nearby)
            {
                if (proximityWakeLock != null)
                {
                    if (!proximityWakeLock.IsHeld)
                    {
                        try
                        {
                            proximityWakeLock.Acquire();
                        }
                        catch (Exception exc)
                        {
                        }
                    }
                }
            }
            else
            {
                if (proximityWakeLock != null)
                {
                    if (proximityWakeLock.IsHeld)
                    {
                        try
                        {
                            proximityWakeLock.Release();
                        }
                        catch (Exception exc)
                        {
                        }
                    }
                }
            }

            window.Attributes = windowAttributes;
        }
    }
}
