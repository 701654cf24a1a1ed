/*
 * Receives system broadcasts for the app and passes them on to the background service, the shared
 * call state and static events. KeepAliveHandler and BootReceiver make sure
 * LandatroBackgroundService is running. KeepAliveHandler also tells the account manager actor that
 * the network is up and schedules the next ping. PhoneStateChangedReceiver keeps
 * SharedUtils.GsmIdle in step with cellular calls. MediaButtonBroadcastReceiver turns a
 * headset-button release into accept or reject events according to SharedUtils.CurrentCallState.
 * ScreenReceiver stops a playing ringtone when the screen turns off.
 */
using System;
using Android.Content;
using Android.Telephony;
using Android.App;
using Landatro.CSuite.SharedClient.Helpers;
using Hyperion;
using Base64 = Android.Util.Base64;
using Landatro.CSuite.SharedClient.Services.VOIP;
using CallState = Landatro.CSuite.SharedClient.Services.VOIP.CallState;
using Android.Support.V4.Content;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient;
using Android.Media;
using Android.Views;
using Akka.Actor;
using Serilog;

namespace Landatro.CSuite.Droid
{
    public class BroadcastReceivers
    {
        /// <summary>
        /// Raised when a cellular call goes off-hook while the app's own call state is not Idle.
        /// </summary>
        public static event OnGSMCallStateChanged GSMCallStateChanged;


        public static event RejectDailingCallHeadSetHook RejectDailingCallHeadSetHook;

        public static event AcceptHeadSetEvent AcceptHeadSetEvent;
        public static event RejectHeadSetEvent RejectHeadSetEvent;

        /// <summary>
        /// Has no intent filter, so it runs only when an explicit intent targets it, such as the
        /// scheduled alarm that its log line names.
        /// </summary>
        [BroadcastReceiver]
        public class KeepAliveHandler : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                Log.Information("Alarm");
                try
                {
                    // Starts the service only when it is not already running, which avoids a
                    // second StartService for a live service.
                    bool isRunning = Util.IsMyServiceRunning(context);
                    if (!isRunning)
                    {
                        Intent reconnect = new Intent(context, typeof(LandatroBackgroundService));
                        context.StartService(reconnect);
                    }

                    // Always reports WiFi as the network type, whatever connection the device
                    // actually has.
                    ActorSystemRefs.AccountManager.Tell(new NetworkConnected(Landatro.CSuite.SharedClient.Messages.NetworkType.WiFi));
                }
                catch (Exception e)
                {
                    Log.Error("Exception at while trying to open connection in keppalivehandler:" + e.Message);
                }
                // Runs after the try block, even when an exception was caught, so the ping chain
                // keeps going as long as the service instance exists.
                if (LandatroBackgroundService.Instance != null)
                    LandatroBackgroundService.Instance.ScheduleNextPing(context);
            }
        }

        /// <summary>
        /// Listens for device boot and for the app's own custom action, so the service can be
        /// restarted in either case.
        /// </summary>
        [BroadcastReceiver]
        [IntentFilter(new[] { Android.Content.Intent.ActionBootCompleted, "com.landatro.app.droid" })]
        public class BootReceiver : WakefulBroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                Android.Util.Log.Info("landatro", "Service Restarting");
                Intent myIntent = new Intent(Intent.ActionMain);
                myIntent.SetClass(context, typeof(LandatroBackgroundService));
                context.StartService(myIntent);
            }
        }

        [BroadcastReceiver]
        [IntentFilter(new string[] { "android.intent.action.PHONE_STATE" })]
        public class PhoneStateChangedReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {

                try
                {
                    // Only off-hook and idle are handled; other states, such as ringing, leave
                    // GsmIdle unchanged. Any exception is swallowed, so a bad intent has no
                    // effect.
                    string phoneState = intent.GetStringExtra(TelephonyManager.ExtraState);
                    if (TelephonyManager.ExtraStateOffhook.Equals(phoneState))
                    {
                        SharedUtils.GsmIdle = false;
                        // A cellular call that is answered or dialled while an app call is active
                        // raises GSMCallStateChanged, so listeners can react to the overlap.
                        if (SharedUtils.CurrentCallState != CallState.Idle)
                        {
                            if (BroadcastReceivers.GSMCallStateChanged != null)
                                BroadcastReceivers.GSMCallStateChanged();
                        }
                    }
                    else if (TelephonyManager.ExtraStateIdle.Equals(phoneState))
                    {
                        SharedUtils.GsmIdle = true;
                    }
                }
                catch (Exception)
                {
                }

            }
        }

        [BroadcastReceiver]
        [IntentFilter(new[] { Intent.ActionMediaButton }, Priority = (int)IntentFilterPriority.HighPriority)]
        public class MediaButtonBroadcastReceiver : BroadcastReceiver
        {

            public string ComponentName
            {
                get { return Class.Name; }
            }


            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action != Intent.ActionMediaButton)
                    return;

                KeyEvent keyEvent = (KeyEvent)intent.GetParcelableExtra(Intent.ExtraKeyEvent);
                Keycode keycode = keyEvent.KeyCode;
                switch (keycode)
                {
                    // Only the headset hook key is handled, and only on key-up, so one press
                    // raises at most one event.
                    case Keycode.Headsethook:
                        var keyAction = keyEvent.Action;
                        if (keyAction == KeyEventActions.Up)
                        {
                            CallState callState = SharedUtils.CurrentCallState;
                            // The call state picks the event: an incoming Jingle call is accepted,
                            // InCall or Idle raises a reject, and IAX or Jingle dialling raises
                            // the dialling reject; any other state does nothing.
                            if (callState == CallState.JingleIncoming)
                            {
                                if (AcceptHeadSetEvent != null)
                                    AcceptHeadSetEvent(this, EventArgs.Empty);
                            }
                            else if (callState == CallState.InCall || callState == CallState.Idle)
                            {
                                if (RejectHeadSetEvent != null)
                                    RejectHeadSetEvent(this, EventArgs.Empty);
                            }
                            else if (callState == CallState.IaxDialling || callState == CallState.JingleDialing)
                            {
                                if (RejectDailingCallHeadSetHook != null)
                                    RejectDailingCallHeadSetHook();

                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Carries no BroadcastReceiver attribute, so it receives screen on and off broadcasts only
        /// after being registered at runtime.
        /// </summary>
        public class ScreenReceiver : BroadcastReceiver
        {
            public static bool wasScreenOn = true;

            public override void OnReceive(Context context, Intent intent)
            {

                if (intent.Action.Equals(Android.Content.Intent.ActionScreenOff))
                {
                    // The ringtone is stopped only when the shared player exists and is playing,
                    // so turning the screen off at other times does nothing.
                    if (Util.mediaPlayer != null && Util.mediaPlayer.IsPlaying)
                        Util.StopRingTone();
                }

                else if (intent.Action.Equals(Android.Content.Intent.ActionScreenOn))
                {
                    wasScreenOn = true;
                }

            }

        }
    }

}
