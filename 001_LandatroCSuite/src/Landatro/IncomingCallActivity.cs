/*
 * Shows the incoming VoIP call screen over the lock screen, filled from an IncomingCall that
 * arrives either as JSON in the intent or as the first element of a navigation parameter array.
 * The user answers with the accept button or a headset button event, or declines with the reject
 * button. If neither happens, a one-minute timer reports the call as missed, and a cellular call
 * ends it as busy. Each outcome goes through IncomingViewModel's AcceptCallCommand or
 * RejectCallCommand with the call SID and then finishes the activity. The view model can also
 * close the screen through its IsCallScreenClose property. The wake lock, screen receiver and
 * static event handlers set up in OnCreate are released or detached in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Helpers;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.Droid;
using Landatro.CSuite.Droid.Helpers;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Services;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Landatro.CSuite.SharedClient.ViewModels;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using static Android.OS.PowerManager;
using static Android.Views.View;
using Activity = Android.App.Activity;
using System.Timers;

namespace Landatro
{
    /// <summary>
    /// SingleInstance keeps one instance of the call screen in its own task, and ExcludeFromRecents
    /// keeps it out of the recent apps list.
    /// </summary>
    [Activity(Theme = "@style/CallTheme", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleInstance, ExcludeFromRecents = true)]
    public class IncomingCallActivity : BaseActivity
    {
        private string userId;
        /// <summary>
        /// Set only for one-to-one calls, to whichever party is not this account, and used to look
        /// up the caller's thumbnail.
        /// </summary>
        private string friendId=string.Empty;
        private string ConferenceMembersNames = string.Empty; 
        private List<string> selectedUserList = new List<string>();
        /// <summary>
        /// Account that received the call, copied from IncomingCall.AccountId; it picks the other
        /// party and is passed in every HangUpCall.
        /// </summary>
        private string accountId = string.Empty;
        ImageView caller;
        Button accept, reject;
        private ImageButton addcall, video, ibinfo;
        private ImageButton message;
        private IncomingViewModel viewModel;
        private WakeLock mWakeLock;
        /// <summary>
        /// One-minute ring timeout. The accept, reject and timeout paths stop it, dispose it and
        /// set it to null, so every use checks for null first.
        /// </summary>
        private System.Timers.Timer _incomingCallTimer;
        TextView name;
        public const string VoiceArgs = "VoiceArgs";
        TextView tvcalltype;
        private AlertDialog alertdialog;
        TextView tvRejectCallMsg1, tvRejectCallMsg2, tvRejectCallMsg3, tvRejectCallMsg4, tvRejectCallMsg5;
        private Button btncancel;
        private LinearLayout rejectmsglayout;
        private IntentFilter filter;
        private BroadcastReceiver screenReceiver;
        private bool isAccepted = false;
        /// <summary>
        /// Stays null when the intent carries neither the JSON extra nor a navigation parameter;
        /// then no command is sent, but accept and reject still finish the screen.
        /// </summary>
        private IncomingCall incomingMessage;
        private AudioManager mAudioManager;
        private BroadcastReceivers.MediaButtonBroadcastReceiver callacceptrejectreceiver;
        private ComponentName componentName;

        protected override int LayoutResource => Resource.Layout.call_ui;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Secure blocks screenshots of the call screen; the flags after it wake the device and
            // show the screen above the keyguard while the call rings.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            Window.AddFlags(WindowManagerFlags
                                 .DismissKeyguard | WindowManagerFlags
                                 .KeepScreenOn | WindowManagerFlags
                                 .ShowWhenLocked | WindowManagerFlags
                                 .TurnScreenOn);

            PowerManager powerManager = (PowerManager)GetSystemService(PowerService);
            // A full wake lock with AcquireCausesWakeup turns the screen on as soon as it is
            // acquired; it is held until OnDestroy releases it.
            mWakeLock = powerManager.NewWakeLock(WakeLockFlags.Full | WakeLockFlags.AcquireCausesWakeup, Resources.GetString(Resource.String.lockkey));
            mWakeLock.Acquire();

            // The JSON extra takes precedence; without it, the call is read from the first element
            // of the object array returned by the navigation service.
            if (Intent.GetStringExtra("IncomingCallArgs") != null)
            {
                incomingMessage = JsonConvert.DeserializeObject<IncomingCall>(Intent.GetStringExtra("IncomingCallArgs"));
                accountId = incomingMessage.AccountId;
            }
            else
            {
                var parameter = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
                if (parameter != null)
                {
                    incomingMessage = parameter[0] as IncomingCall;
                    accountId = incomingMessage.AccountId;
                }
            }
            viewModel = new IncomingViewModel();

            caller = FindViewById<ImageView>(Resource.Id.imageView2);
            name = FindViewById<TextView>(Resource.Id.textView2);
            accept = FindViewById<Button>(Resource.Id.accept_call);
            reject = FindViewById<Button>(Resource.Id.decline_call);
            addcall = FindViewById<ImageButton>(Resource.Id.addcallbtn);
            video = FindViewById<ImageButton>(Resource.Id.videobtn);
            message = FindViewById<ImageButton>(Resource.Id.messagecallbtn);
            tvcalltype = FindViewById<TextView>(Resource.Id.CallType);
            ibinfo = FindViewById<ImageButton>(Resource.Id.imgbtninfo);

            // Removing the handler before adding it keeps a single Click subscription on the info
            // button.
            ibinfo.Click -= Ibinfo_Click;

            ibinfo.Click += Ibinfo_Click;


            // Records in shared state that the incoming call screen is showing.
            SharedUtils.CallScreenState = CallScreenState.Incoming;
            // Messaging is not offered while the call rings: the button shows the disabled icon
            // and ignores taps.
            message.SetBackgroundResource(Resource.Drawable.icon_message_disable);
            message.Enabled = false;
            try
            {
                if (incomingMessage != null)
                {

                    switch (incomingMessage.VoiceCallType)
                    {
                        case VoiceCallType.oneToOne:
                            ibinfo.Visibility = ViewStates.Gone;
                            name.Text = incomingMessage.DisplayName;
                            // The other party is the first recipient when this account started the
                            // call, and the initiator otherwise. For example, Initiator "A" with
                            // AccountId "A" picks ReceipentsIds[0].
                            if (incomingMessage.Initiator == accountId)
                                friendId = incomingMessage.ReceipentsIds[0];
                            else
                                friendId = incomingMessage.Initiator;
                            if (!string.IsNullOrEmpty(friendId))
                            {
                                Bitmap image = Util.GetProfileThumbnail(friendId, accountId);
                                // Falls back to the default profile image when no thumbnail bitmap
                                // is found for the friend.
                                if (image != null)
                                {
                                    caller.SetImageBitmap(image);
                                }
                                else
                                {
                                    caller.SetImageResource(Resource.Drawable.profile_default);
                                }
                            }
                            break;
                        case VoiceCallType.Conference:
                            // Only conference calls show the info button, which lists the
                            // participants from DisplayName.
                            ibinfo.Visibility = ViewStates.Visible;
                            tvcalltype.Text = GetString(Resource.String.calltype);
                            caller.SetImageResource(Resource.Drawable.multiple);
                            // Names of 40 or more characters are cut to their first 35 plus "...",
                            // so a 50-character name displays as 38 characters.
                            if (incomingMessage.DisplayName.Length < 40)
                            {
                                name.Text = incomingMessage.DisplayName;
                            }
                            else 
                            {
                                name.Text = incomingMessage.DisplayName.Substring(0, 35) + "...";
                            }

                            caller.SetImageResource(Resource.Drawable.multiple);
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }

            mAudioManager = (AudioManager)GetSystemService(AudioService);
            callacceptrejectreceiver = new BroadcastReceivers.MediaButtonBroadcastReceiver();
            componentName = new ComponentName(PackageName, callacceptrejectreceiver.ComponentName);
            // Registers the app's media button receiver component with the audio manager so that
            // headset button presses are delivered to it.
            mAudioManager.RegisterMediaButtonEventReceiver(componentName);
            // Both buttons end in Finish, so the screen closes whichever way the user responds.
            accept.Click += (object sender, EventArgs e) => { AcceptIncomming_Call(); };
            reject.Click += (object sender, EventArgs e) => { RejectIncoming_Call(); };

            // With AutoReset false, the timer fires once, after 60 * 1000 = 60 000 ms, unless one
            // of the call paths stops it first.
            this.RunOnUiThread(() =>
            {
                _incomingCallTimer = new System.Timers.Timer(60 * 1000);
                _incomingCallTimer.AutoReset = false;
                _incomingCallTimer.Elapsed += _incomingCallTimer_Elapsed;
                if (!_incomingCallTimer.Enabled)
                {
                    _incomingCallTimer.Start();
                }
            });
            // Each static event is detached before it is attached so this activity never
            // subscribes twice. OnDestroy detaches them, because a static event would otherwise
            // keep the finished activity referenced.
            BroadcastReceivers.GSMCallStateChanged -= GSMState_Changed;
            BroadcastReceivers.GSMCallStateChanged += GSMState_Changed;
            BroadcastReceivers.AcceptHeadSetEvent -= CallAcceptHeadSetHook_TickEvent;
            BroadcastReceivers.AcceptHeadSetEvent += CallAcceptHeadSetHook_TickEvent;
            // Screen on and screen off broadcasts go to ScreenReceiver while the activity lives;
            // OnDestroy unregisters it.
            filter = new IntentFilter(Intent.ActionScreenOn);
            filter.AddAction(Intent.ActionScreenOff);
            screenReceiver = new BroadcastReceivers.ScreenReceiver();
            this.RegisterReceiver(screenReceiver, filter);
            // The call starts with the speakerphone off, and the same state is passed to the
            // shared audio service so both agree.
            mAudioManager.SpeakerphoneOn = false;
            ActorSystemRefs.AudioService.SpeakerChange(mAudioManager.SpeakerphoneOn);
        }
        /// <summary>
        /// A headset button event answers the call exactly as the accept button does.
        /// </summary>
        protected  void CallAcceptHeadSetHook_TickEvent(object sender, EventArgs e)
        {
            AcceptIncomming_Call();
        }

       
        /// <summary>
        /// Stops and disposes the ring timer before anything else so it cannot report the call as
        /// missed after it was answered, then sends the call SID to AcceptCallCommand and closes
        /// the screen.
        /// </summary>
        private void AcceptIncomming_Call()
        {
            try
            {
                if (_incomingCallTimer != null && _incomingCallTimer.Enabled)
                {
                    _incomingCallTimer.Stop();
                    _incomingCallTimer.Dispose();
                    _incomingCallTimer = null;
                }
                isAccepted = true;
                if (incomingMessage != null)
                    viewModel.AcceptCallCommand.Execute(incomingMessage.SID);
                Finish();
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Declines the call with a HangUpCall of the SID, true, Declined, the account and 0; the
        /// timeout path differs only in passing false and Missed.
        /// </summary>
        private void RejectIncoming_Call()
        {
            try
            {
                {
                    if (_incomingCallTimer != null && _incomingCallTimer.Enabled)
                    {
                        _incomingCallTimer.Stop();
                        _incomingCallTimer.Dispose();
                        _incomingCallTimer = null;
                    }
                    isAccepted = false;
                    if (viewModel != null)
                    {
                        if (incomingMessage != null)
                            viewModel.RejectCallCommand.Execute(new HangUpCall(incomingMessage.SID, true, CallDisconnectedReason.Declined, accountId, 0));
                        Finish();
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Dismisses the alert dialog only if it is currently showing.
        /// </summary>
        private void Btncancel_Click(object sender, EventArgs e)
        {
            if (alertdialog.IsShowing)
            {
                alertdialog.Dismiss();
            }
        }

        /// <summary>
        /// Shows the participants label followed by the call's DisplayName in an alert dialog with
        /// an Ok button.
        /// </summary>
        private void Ibinfo_Click(object sender, EventArgs e)
        {
            string message = GetString(Resource.String.participants) + incomingMessage.DisplayName;

            Util.DisplayAlertDialog(this, message, true, string.Empty, "Ok");
        }

        /// <summary>
        /// An incoming cellular call ends this VoIP call as Busy. This handler checks the timer
        /// for null, because the other paths set it to null.
        /// </summary>
        private void GSMState_Changed()
        {
            // The timer is only stopped here, not nulled; Finish leads on to OnDestroy, which
            // stops it again only if it is still enabled.
            if (_incomingCallTimer != null && _incomingCallTimer.Enabled)
                _incomingCallTimer.Stop();
            if (incomingMessage != null)
            {
                    // Reported as Busy rather than Declined, with the same other arguments as a
                    // rejection by the user.
                    viewModel.RejectCallCommand.Execute(new HangUpCall(incomingMessage.SID, true, CallDisconnectedReason.Busy, accountId, 0));
            }
            Finish();
        }

        /// <summary>
        /// Ring timeout: with no answer within the minute, the call is rejected as Missed, passing
        /// false where a user rejection passes true.
        /// </summary>
        private void _incomingCallTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (_incomingCallTimer != null && _incomingCallTimer.Enabled)
                {
                    _incomingCallTimer.Stop();
                    _incomingCallTimer.Dispose();
                    _incomingCallTimer = null;
                }
                if (viewModel != null )
                {
                    if (incomingMessage != null)
                        viewModel.RejectCallCommand.Execute(new HangUpCall(incomingMessage.SID, false, CallDisconnectedReason.Missed, accountId, 0));
                    Finish();

                }

            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Moves to the UI thread before calling Finish. Only a change of IsCallScreenClose whose
        /// new value is true closes the screen; other properties are ignored.
        /// </summary>
        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                var b = e.PropertyName;
                if (b == "IsCallScreenClose" 
                    && viewModel.IsCallScreenClose)
                {
                    Finish();
                }
            });
        }


        /// <summary>
        /// Either volume key silences the ringtone and returns true, marking the event handled so
        /// the volume does not change; other keys return false without calling the base handler.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keycode, KeyEvent e)
        {
            switch (keycode)
            {
                case Keycode.VolumeUp:
                    Util.StopRingTone();
                    return true;
                case Keycode.VolumeDown:
                    Util.StopRingTone();
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Mirrors OnKeyDown so the key-up of a volume press is also consumed and silences the
        /// ringtone.
        /// </summary>
        public override bool OnKeyUp([GeneratedEnum] Keycode keycode, KeyEvent e)
        {
            switch (keycode)
            {
                case Keycode.VolumeUp:
                    Util.StopRingTone();
                    return true;
                case Keycode.VolumeDown:
                    Util.StopRingTone();
                    return true;
            }
            return false;
        }
        /// <summary>
        /// The handler is removed and then added on each resume, so repeated resume cycles never
        /// attach it twice.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (viewModel != null)
            {
                // OnAppearing runs on every resume and is paired with the single OnDisappearing
                // call in OnDestroy.
                viewModel.OnAppearing();
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.PropertyChanged += ViewModelPropertyChanged;
            }
        }
        protected override void OnStop()
        {
            base.OnStop();
        }
        /// <summary>
        /// Undoes what OnCreate set up: releases the wake lock, unregisters the screen receiver and
        /// detaches both static handlers so later broadcasts never reach a finished activity.
        /// </summary>
        protected override void OnDestroy()
        {
            // Timers that a call path has already disposed are null here, so this only stops a
            // timer that is still running.
            if (_incomingCallTimer != null && _incomingCallTimer.Enabled)
            {
                _incomingCallTimer.Stop();
            }
            mWakeLock.Release();
            UnregisterReceiver(screenReceiver);
            BroadcastReceivers.GSMCallStateChanged -= GSMState_Changed;
            BroadcastReceivers.AcceptHeadSetEvent -= CallAcceptHeadSetHook_TickEvent;
            if (viewModel != null)
                viewModel.OnDisappearing();
            base.OnDestroy();
        }
    }
}
