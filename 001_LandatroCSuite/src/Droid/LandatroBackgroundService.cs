/*
 * Runs a long-lived, started Android service that watches connectivity, background-data and Doze
 * changes and passes them to the actor-based account manager as connected or disconnected
 * messages. OnCreate stores the one instance in a static field and registers the data-setting and
 * idle receivers. Each start command then runs HandleStart on a new thread, which registers the
 * connectivity receiver once and schedules a keep-alive alarm. The nested receivers reach the
 * service through the static Instance, and the connectivity receiver also raises the static
 * NetworkConnectionStateChanged event. A separate sync wake lock can be taken and is released
 * after 30 seconds or on request.
 */
using System;
using System.Threading;
using Akka.Actor;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Serilog;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Services;
using Android.Net;

namespace Landatro.CSuite.Droid
{
    [Service(Name = "com.landatro.app.droid.LandatroService")]
    public class LandatroBackgroundService : Service
    {
        NetworkConnectionIntentReceiver netConnReceiver;
        BackgroundDataChangeIntentReceiver dataEnabledReceiver;

        /// <summary>
        /// Set in OnCreate and read by the nested receivers and by other callers; IsReady and
        /// Instance both expose it, so IsReady becomes true once OnCreate has run.
        /// </summary>
        static LandatroBackgroundService _instance;

        public static bool IsReady
        {
            get
            {
                return _instance != null;
            }
        }

        public static LandatroBackgroundService Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Raised by the connectivity receiver, with true when IsOnline reports a connection and
        /// false otherwise; because it is static, subscribers need no service instance.
        /// </summary>
        public static event NetworkConnectionState NetworkConnectionStateChanged;

        public override void OnCreate()
        {
            base.OnCreate();
            _instance = this;

            dataEnabledReceiver = new BackgroundDataChangeIntentReceiver();
            RegisterReceiver(dataEnabledReceiver, new IntentFilter(ConnectivityManager.ActionBackgroundDataSettingChanged));
            RegisterReceiver(new IdleModeReciver(), new IntentFilter(PowerManager.ActionDeviceIdleModeChanged));
            // Any failure while reading the Firebase messaging token is swallowed so service
            // creation still completes; a null or empty token leaves the messagetoken header
            // untouched.
            try
            {

                string messageToken = Firebase.Iid.FirebaseInstanceId.Instance.Token;

                if (!string.IsNullOrEmpty(messageToken))
                {
                    ActorSystemRefs.ConnectionHeaders["messagetoken"] = messageToken;
                }
            }
            catch (Exception)
            {

            }
            
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Each start command gets a fresh thread, so receiver registration and alarm
            // scheduling stay off the calling thread; Sticky asks the system to recreate the
            // service if it is killed.
            new Thread(new ThreadStart(() => { HandleStart(intent, startId); })).Start();

            return StartCommandResult.Sticky;
        }


        public override IBinder OnBind(Intent intent)
        {
            // Returning null means clients cannot bind; the service is only started.
            return null;
        }

        void HandleStart(Intent intent, int startId)
        {
            // The null check stops repeated starts, including those from the background-data
            // receiver, from registering a second connectivity receiver.
            if (netConnReceiver == null)
            {
                netConnReceiver = new NetworkConnectionIntentReceiver();
                RegisterReceiver(netConnReceiver, new IntentFilter(ConnectivityManager.ConnectivityAction));
            }
            ScheduleNextPing(this);
        }

        /// <summary>
        /// Delay before the next keep-alive broadcast: 600 seconds, so a call at time T schedules
        /// the alarm for T plus ten minutes.
        /// </summary>
        static short keepAliveSeconds = 600;

        public void ScheduleNextPing(Context context)
        {
            Intent alarmIntent = new Intent(context, typeof(BroadcastReceivers.KeepAliveHandler));

            // Request code 0 with UpdateCurrent yields the same PendingIntent on every call, so
            // AlarmManager replaces the previous alarm rather than adding one per call.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(context, 0, new Intent(alarmIntent), PendingIntentFlags.UpdateCurrent);

            Java.Util.Calendar cal = Java.Util.Calendar.Instance;
            cal.Add(Java.Util.CalendarField.Second, keepAliveSeconds);
            AlarmManager alarm = (AlarmManager)context.GetSystemService(Context.AlarmService);

            // SetAndAllowWhileIdle, available from API 23, lets the wakeup alarm fire while the
            // device is in Doze; older versions fall back to plain Set.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
            {
                alarm.SetAndAllowWhileIdle(AlarmType.RtcWakeup, cal.TimeInMillis, pendingIntent);
            }
            else
            {
                alarm.Set(AlarmType.RtcWakeup, cal.TimeInMillis, pendingIntent);

            }
        }

        /// <summary>
        /// One-shot timer (AutoReset is set false on each take) that releases the sync wake lock
        /// 30000 ms, that is 30 seconds, after it was acquired.
        /// </summary>
        System.Timers.Timer wakeLockTimer = new System.Timers.Timer(30000);

        public void TakeNetworkSyncWakeLock()
        {

            // The flag makes the call a no-op while a lock is held, so at most one lock and one
            // timer run are active at a time.
            if (syncLockAquired == false)
            {
                PowerManager pwrMgr = (PowerManager)GetSystemService(PowerService);
                syncLock = pwrMgr.NewWakeLock(WakeLockFlags.ScreenBright
                    | WakeLockFlags.AcquireCausesWakeup, "Landatro");

                syncLock.Acquire();
                syncLockAquired = true;

                wakeLockTimer.AutoReset = false;
                // Removing the handler before adding it keeps exactly one Elapsed handler, even
                // though this block runs on every acquisition.
                wakeLockTimer.Elapsed -= WakeLockTimer_Elapsed;
                wakeLockTimer.Elapsed += WakeLockTimer_Elapsed;
                wakeLockTimer.Start();
                Log.Information("WakeLockAquired");
            }
        }

        /// <summary>
        /// Runs on a timer thread; disabling the timer first stops it before the lock is released.
        /// </summary>
        private void WakeLockTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            wakeLockTimer.Enabled = false;
            ReleaseNetoworkSyncWakeLock();
        }

        /// <summary>
        /// The flag guard means a release from the timer and an explicit call cannot both release
        /// the same lock.
        /// </summary>
        public void ReleaseNetoworkSyncWakeLock()
        {
            if (syncLockAquired == true)
            {
                syncLock.Release();
                syncLockAquired = false;
                Log.Information("WakeLockReleased");
            }

        }

        bool syncLockAquired = false;
        PowerManager.WakeLock syncLock;


        /// <summary>
        /// Handles Doze transitions. Entering idle reports NetworkDisconnected, and leaving it
        /// reports NetworkConnected with WiFi as the type. Both paths refresh the platform network
        /// state first and do nothing while AccountManager is null.
        /// </summary>
        public class IdleModeReciver : WakefulBroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                PowerManager pwM = (PowerManager)context.GetSystemService(Context.PowerService);
                if (pwM.IsDeviceIdleMode)
                {
                    Log.Information("Entered Doze Mode " + intent.Action);
                    if (ActorSystemRefs.AccountManager != null)
                    {
                        ActorSystemRefs.PlatformService.RefreshNetworkState();
                        ActorSystemRefs.AccountManager.Tell(NetworkDisconnected.Instance);
                    }
                }
                else
                {
                    Log.Information("Exit Doze Mode " + intent.Action);
                    if (ActorSystemRefs.AccountManager != null)
                    {
                        ActorSystemRefs.PlatformService.RefreshNetworkState();
                        ActorSystemRefs.AccountManager.Tell(new NetworkConnected(NetworkType.WiFi));
                    }
                }
            }
        }

        /// <summary>
        /// While the background-data setting is enabled and the service exists, reruns HandleStart
        /// with startId 0. That ensures the connectivity receiver is registered and reschedules the
        /// keep-alive alarm, and a partial wake lock keeps the CPU awake during the work.
        /// </summary>
        class BackgroundDataChangeIntentReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                PowerManager pwrMgr = (PowerManager)context.GetSystemService(PowerService);
                PowerManager.WakeLock wakeLock = pwrMgr.NewWakeLock(WakeLockFlags.Partial, "Landatro");
                wakeLock.Acquire();
                ConnectivityManager connManager = (ConnectivityManager)context.GetSystemService("connectivity");
                if (connManager.BackgroundDataSetting && LandatroBackgroundService.Instance != null)
                {
                    LandatroBackgroundService.Instance.HandleStart(intent, 0);
                }
                wakeLock.Release();
            }
        }

        /// <summary>
        /// Maps each connectivity broadcast to online or offline through IsOnline, and a missing
        /// service instance counts as offline. Each branch updates NetworkAvailable, tells the
        /// account manager when it exists, and raises NetworkConnectionStateChanged.
        /// </summary>
        class NetworkConnectionIntentReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {


                PowerManager pwrMgr = (PowerManager)context.GetSystemService(PowerService);
                PowerManager.WakeLock wakeLock = pwrMgr.NewWakeLock(WakeLockFlags.Partial, "Landatro");
                wakeLock.Acquire();

                if (LandatroBackgroundService.Instance != null && LandatroBackgroundService.Instance.IsOnline())
                {
                    ActorSystemRefs.NetworkAvailable = true;
                    if (ActorSystemRefs.AccountManager != null)
                    {
                        ActorSystemRefs.AccountManager.Tell(new NetworkConnected(NetworkType.WiFi));
                    }

                    if (LandatroBackgroundService.NetworkConnectionStateChanged != null)
                    {
                        LandatroBackgroundService.NetworkConnectionStateChanged(true);

                    }
                }
                else
                {
                    ActorSystemRefs.NetworkAvailable = false;
                    if (ActorSystemRefs.AccountManager != null)
                    {
                        ActorSystemRefs.AccountManager.Tell(NetworkDisconnected.Instance);
                    }

                    if (LandatroBackgroundService.NetworkConnectionStateChanged != null)
                    {
                        LandatroBackgroundService.NetworkConnectionStateChanged(false);

                    }
                }
                wakeLock.Release();

            }
        }

        /// <summary>
        /// Online means the active network exists, is available and is connected; no active
        /// network, or any exception, yields false.
        /// </summary>
        bool IsOnline()
        {
            try
            {
                ConnectivityManager connectivityManager
                      = (ConnectivityManager)Application.Context.GetSystemService(
                        Context.ConnectivityService);
                var activeConnection = connectivityManager.ActiveNetworkInfo;
                if ((activeConnection != null)
                    && activeConnection.IsAvailable
                    && activeConnection.IsConnected)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Receivers are unregistered and then nulled so a second cleanup cannot unregister
            // them again.
            if (dataEnabledReceiver != null)
            {
                UnregisterReceiver(dataEnabledReceiver);
                dataEnabledReceiver = null;
            }
            if (netConnReceiver != null)
            {
                UnregisterReceiver(netConnReceiver);
                netConnReceiver = null;
            }

            // Once the receivers are gone, an intent with this action is broadcast.
            Intent intent = new Intent("com.landatro.app.droid");
            SendBroadcast(intent);
        }


        /// <summary>
        /// When the app's task is removed, the call notification is reset to the idle state and the
        /// keep-alive alarm is rescheduled so pings continue. If the account manager exists, the
        /// notification actor is also unsubscribed from messages.
        /// </summary>
        public override void OnTaskRemoved(Intent rootIntent)
        {
            base.OnTaskRemoved(rootIntent);
            LandatroApplication.NotificationService.ShowCallNotification(SharedClient.Services.VOIP.CallState.Idle, null);
            ScheduleNextPing(this);
            if (ActorSystemRefs.AccountManager != null)
            {
                ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromMessages(ActorSystemRefs.NotificationActor));
            }
        }
    }

}
