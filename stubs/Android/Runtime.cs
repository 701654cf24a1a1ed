// Stand-in for the Android framework (Mono.Android, Android.Runtime), holding only what this app
// calls, plus AndroidDevice: the phone's side (activity stack, dialogs, toasts, notifications,
// services, broadcasts, alarms, the data folder) and the host's hands (tap, type, back).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2, DoNotRegister = 16 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }

    public static class Extensions
    {
        /// <summary>
        /// A plain C# cast here, which throws InvalidCastException when the managed types differ;
        /// Xamarin's JavaCast checks the type on the Java side and can return a new wrapper of a
        /// managed type unrelated to the instance's own.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }

    public static class ResourceIdManager
    {
        // The ids of the libraries' resources are the app's own here; nothing to update.
        public static void UpdateIdValues() { }
    }

    // A screen of another app that an implicit Intent asked for (a picker, the camera, a browser,
    // settings). The host answers it with AndroidDevice.Answer, which delivers OnActivityResult.
    public sealed class OtherAppRequest
    {
        internal OtherAppRequest(Intent intent, Activity caller, int requestCode) { Intent = intent; Caller = caller; RequestCode = requestCode; }
        public Intent Intent { get; }
        public Activity Caller { get; }
        public int RequestCode { get; }
    }

    public static class AndroidDevice
    {
        static readonly object gate = new object();
        static readonly Queue<Action> queue = new Queue<Action>();
        static bool draining;
        static Dictionary<int, string> stringNames, arrayNames;
        static XDocument strings;
        static readonly List<(Context context, BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();
        static readonly Dictionary<string, Intent> sticky = new Dictionary<string, Intent>();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static readonly Dictionary<PendingIntent, Timer> alarms = new Dictionary<PendingIntent, Timer>();
        static readonly Dictionary<string, Java.Lang.Object> systemServices = new Dictionary<string, Java.Lang.Object>();
        static int startId;
        static Type launcher;

        // The app's files: SharedPreferences (shared_prefs), keystore keys (keystore), external storage (sdcard).
        public static string DataFolder { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public static string PackageName { get; set; }
        public static string VersionName { get; set; }
        // The app's strings.xml and its Resource class (found in the app assembly by Start when not set).
        public static string StringsXml { get; set; }
        public static Type ResourceClass { get; set; }
        // The main looper: work from other threads is posted here. Without one, it runs on the caller's thread.
        public static SynchronizationContext UiContext { get; set; }
        public static bool NetworkConnected { get; private set; } = true;
        // The picture the camera takes (JPEG or PNG bytes); a fresh random picture when not set.
        public static byte[] CameraPicture { get; set; }
        // The phone's contacts as rows of column -> value ("display_name", "data1" number, "data2" type, "data3" label).
        public static List<Dictionary<string, string>> Contacts { get; } = new List<Dictionary<string, string>>();
        // The phone's position, in degrees, as its GPS last found it.
        public static double Latitude { get; set; }
        public static double Longitude { get; set; }

        public static Application Application { get; private set; }
        public static List<Activity> Activities { get; } = new List<Activity>();
        public static Activity Current { get { lock (gate) return Activities.LastOrDefault(); } }
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<Snackbar> Snackbars { get; } = new List<Snackbar>();
        public static Dictionary<int, Notification> Notifications { get; } = new Dictionary<int, Notification>();
        public static List<OtherAppRequest> OtherApps { get; } = new List<OtherAppRequest>();
        public static IEnumerable<Service> Services => services.Values;

        static AndroidDevice() { sticky[Android.Net.ConnectivityManager.ConnectivityAction] = new Intent(Android.Net.ConnectivityManager.ConnectivityAction); }

        // Creates the [Application] class of the app assembly, calls OnCreate and opens the MainLauncher activity.
        public static Application Start(Assembly app, Intent launchIntent = null)
        {
            var types = app.GetTypes();
            var appType = types.First(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
            ResourceClass ??= types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("String") != null);
            // When PackageName is not set, it becomes the lowercased namespace of the
            // [Application] class, not the package named in the app's manifest as on Android.
            PackageName ??= appType.Namespace.ToLowerInvariant();
            VersionName ??= app.GetName().Version.ToString();
            Application = (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            Run(() => Application.OnCreate());
            launcher = types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = launchIntent ?? new Intent(Intent.ActionMain);
            intent.SetClass(Application, launcher).AddFlags(ActivityFlags.NewTask);
            Application.StartActivity(intent);
            return Application;
        }

        #region The host's hands

        // The app's icon tapped: the launcher activity starts again when no screen of the app is left.
        public static void Launch() => Run(() =>
        {
            if (Current == null) Application.StartActivity(new Intent(Intent.ActionMain).SetClass(Application, launcher).AddFlags(ActivityFlags.NewTask));
        });

        // The fragments the activity shows (with their views), for the host.
        public static List<Android.Support.V4.App.Fragment> Fragments(Activity activity) =>
            (activity as Android.Support.V4.App.FragmentActivity)?.SupportFragmentManager.fragments.Where(f => f.View != null).ToList() ?? new List<Android.Support.V4.App.Fragment>();

        public static void Tap(View view) => Run(() =>
        {
            if (!view.Enabled) return;
            bool down = view.DispatchTouch(Android.Views.MotionEventActions.Down), up = view.DispatchTouch(Android.Views.MotionEventActions.Up);
            if (!down && !up) view.PerformClick();
        });

        // A finger drawn over the view through the points x0, y0, x1, y1, ... (a signature, for example).
        public static void Drag(View view, params float[] xy) => Run(() =>
        {
            for (int i = 0; i + 1 < xy.Length; i += 2)
                view.DispatchTouch(i == 0 ? MotionEventActions.Down : i + 2 >= xy.Length ? MotionEventActions.Up : MotionEventActions.Move, xy[i], xy[i + 1]);
        });

        public static void LongPress(View view) => Run(() => { if (view.Enabled) view.PerformLongClick(); });

        // A long press on a row of a RecyclerView or ListView.
        public static void LongPressItem(View list, int position) => Run(() =>
        {
            if (list is Android.Support.V7.Widget.RecyclerView recycler) LongPress(recycler.ItemViews[position]);
            else ((AdapterView)list).LongPressItem(position);
        });

        // Types into an edit text, a search view or a rating bar (the text is the rating).
        public static void Type(View view, string text) => Run(() =>
        {
            if (view is Android.Support.V7.Widget.SearchView search) search.SetQuery(text, false);
            else if (view is RatingBar rating) rating.Rating = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            else if (view is EditText edit) { edit.Text = text; edit.SetSelection(text.Length); }
            else ((TextView)view).Text = text;
        });

        // The keyboard's action key (Done/Send/Search) in a text field or search view.
        public static void PressEnter(View view) => Run(() =>
        {
            if (view is Android.Support.V7.Widget.SearchView search) search.Submit();
            else ((TextView)view).EditorActionDone();
        });

        // A row of a RecyclerView, ListView or Spinner, a page of a ViewPager, a tab of a TabLayout.
        public static void TapItem(View list, int position) => Run(() =>
        {
            switch (list)
            {
                case Android.Support.V7.Widget.RecyclerView recycler: Tap(recycler.ItemViews[position]); break;
                case AdapterView adapterView: adapterView.TapItem(position); break;
                case Android.Support.V4.View.ViewPager pager: pager.CurrentItem = position; break;
                case TabLayout tabs: tabs.GetTabAt(position).Select(); break;
            }
        });

        public static void Back() => Run(() =>
        {
            Dialog dialog;
            lock (Dialogs) dialog = Dialogs.LastOrDefault();
            if (dialog != null) { if (dialog.Cancelable) dialog.Cancel(); return; }
            var activity = Current;
            if (activity?.CurrentActionMode != null) activity.CurrentActionMode.Finish();
            else activity?.OnBackPressed();
        });

        // A button of an alert dialog (DialogButtonType.Positive/Negative/Neutral) or an item of its list (0, 1, ...).
        public static void TapDialogButton(Dialog dialog, int which) => Run(() => ((AlertDialog)dialog).Click(which));

        // An item of the top screen's action mode or options menu (also Android.Resource.Id.Home, the Up arrow).
        public static void SelectMenuItem(int itemId) => Run(() => Current?.SelectMenuItem(itemId));

        public static void TapSnackbarAction(Snackbar snackbar) => Run(() => snackbar.PerformAction());

        // The other app's answer to a request: RESULT_OK with the picked data, or RESULT_CANCELED.
        public static void Answer(OtherAppRequest request, Result result, Intent data) => Run(() =>
        {
            lock (OtherApps) OtherApps.Remove(request);
            if (request.Caller != null && request.RequestCode >= 0) request.Caller.DeliverResult(request.RequestCode, result, data);
        });

        public static void SetNetwork(bool connected)
        {
            NetworkConnected = connected;
            var intent = new Intent(Android.Net.ConnectivityManager.ConnectivityAction);
            sticky[intent.Action] = intent;
            SendBroadcast(Application, intent);
        }

        public static void TapNotification(int id)
        {
            Notification notification;
            lock (Notifications) Notifications.TryGetValue(id, out notification);
            notification?.ContentIntent?.Send();
        }

        #endregion

        #region The main looper

        // Runs the action on the UI thread after the work already queued there, as Android's looper does.
        public static void Run(Action action)
        {
            if (UiContext != null && SynchronizationContext.Current != UiContext)
            {
                UiContext.Post(_ => Run(action), null);
                return;
            }
            lock (gate)
            {
                queue.Enqueue(action);
                if (draining) return;
                draining = true;
            }
            while (true)
            {
                Action next;
                lock (gate)
                {
                    if (queue.Count == 0) { draining = false; return; }
                    next = queue.Dequeue();
                }
                try { next(); }
                catch { lock (gate) draining = false; throw; }
            }
        }

        // Activity.RunOnUiThread: at once when on the UI thread, else posted to it.
        public static void RunOnUiThread(Action action)
        {
            if (UiContext != null && SynchronizationContext.Current != UiContext) UiContext.Post(_ => action(), null);
            else action();
        }

        static void Later(Action action)
        {
            if (UiContext != null) UiContext.Post(_ => Run(action), null);
            else Run(action);
        }

        internal static void RunLater(Action action, long delayMillis)
        {
            Timer timer = null;
            timer = new Timer(_ => { timer.Dispose(); Run(action); }, null, Math.Max(0, delayMillis), Timeout.Infinite);
        }

        #endregion

        #region Activities

        internal static void StartActivity(Context from, Intent intent, int requestCode) => Run(() =>
        {
            var caller = from as Activity;
            var type = intent.Component?.Type;
            // Every Intent whose component is not an Activity class of the app is kept as a
            // request for the host to answer, even when nothing would handle it; Android throws
            // ActivityNotFoundException when no activity on the phone matches.
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                lock (OtherApps) OtherApps.Add(new OtherAppRequest(intent, caller, requestCode));
                return;
            }
            var mode = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? Android.Content.PM.LaunchMode.Multiple;
            var top = Current;
            var removed = new List<Activity>();
            if ((intent.Flags & ActivityFlags.ClearTask) != 0 && (intent.Flags & ActivityFlags.NewTask) != 0)
            {
                lock (gate) removed.AddRange(Activities);
            }
            else
            {
                Activity existing;
                lock (gate) existing = Activities.LastOrDefault(a => a.GetType() == type);
                bool singleTop = mode == Android.Content.PM.LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0;
                bool clearTop = (intent.Flags & ActivityFlags.ClearTop) != 0 || mode == Android.Content.PM.LaunchMode.SingleTask || mode == Android.Content.PM.LaunchMode.SingleInstance;
                if (existing != null && (clearTop || (singleTop && existing == top)))
                {
                    lock (gate) removed.AddRange(Activities.Skip(Activities.IndexOf(existing) + 1));
                    if (mode != Android.Content.PM.LaunchMode.Multiple || singleTop)
                    {
                        if (existing.state == Activity.Resumed) existing.PerformPause();
                        foreach (var a in removed) Destroy(a);
                        existing.PerformNewIntent(intent);
                        if (existing.state < Activity.Started) existing.PerformStart();
                        existing.PerformResume();
                        return;
                    }
                    removed.Add(existing);
                }
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Attach(Application, intent, caller, requestCode);
            if (top != null && top.state == Activity.Resumed) top.PerformPause();
            lock (gate) Activities.Add(activity);
            activity.PerformCreate();
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                activity.PerformResume();
            }
            foreach (var a in removed) Destroy(a);
            if (top != null && !removed.Contains(top) && top.state > Activity.Stopped) top.PerformStop();
        });

        // Android finishes an activity after the message that asked for it, not within it.
        internal static void Finish(Activity activity) => Later(() =>
        {
            if (activity.state == Activity.Destroyed) return;
            bool wasTop = Current == activity;
            if (activity.state == Activity.Resumed) activity.PerformPause();
            lock (gate) Activities.Remove(activity);
            if (activity.Caller != null && activity.RequestCode >= 0) activity.Caller.DeliverResult(activity.RequestCode, Result.Canceled, null);
            var top = Current;
            if (wasTop && top != null)
            {
                if (top.state < Activity.Started) top.PerformRestart();
                top.PerformResume();
            }
            if (activity.state > Activity.Stopped) activity.PerformStop();
            activity.PerformDestroy();
        });

        static void Destroy(Activity activity)
        {
            lock (gate) Activities.Remove(activity);
            if (activity.state == Activity.Resumed) activity.PerformPause();
            if (activity.state > Activity.Stopped) activity.PerformStop();
            activity.PerformDestroy();
        }

        internal static void LifecycleCallback(Action<Application.IActivityLifecycleCallbacks> call)
        {
            if (Application != null) foreach (var c in Application.lifecycleCallbacks.ToList()) call(c);
        }

        internal static T CreateView<T>(Context context) where T : View
        {
            var type = typeof(T);
            var ctor = type.GetConstructor(new[] { typeof(Context) });
            if (ctor != null) return (T)ctor.Invoke(new object[] { context });
            ctor = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
            if (ctor != null) return (T)ctor.Invoke(new object[] { context, null });
            return (T)Activator.CreateInstance(type);
        }

        #endregion

        #region Services, broadcasts, alarms

        internal static ComponentName StartService(Intent intent)
        {
            Run(() =>
            {
                var type = intent.Component.Type;
                if (!services.TryGetValue(type, out var service))
                {
                    service = (Service)Activator.CreateInstance(type);
                    service.Attach(Application);
                    services[type] = service;
                    service.OnCreate();
                }
                // The start id counts across all services, and the flags are always 0; Android
                // counts start ids per service and sets flags when it redelivers or retries a
                // start.
                service.OnStartCommand(intent, 0, ++startId);
            });
            return intent.Component;
        }

        internal static bool StopService(Type type)
        {
            if (!services.TryGetValue(type, out var service)) return false;
            Run(() => { services.Remove(type); service.OnDestroy(); });
            return true;
        }

        internal static Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (gate) receivers.Add((context, receiver, filter));
            var stickyIntent = filter.Actions.Select(a => sticky.TryGetValue(a, out var i) ? i : null).FirstOrDefault(i => i != null);
            if (stickyIntent != null) Run(() => receiver.OnReceive(context, stickyIntent));
            return stickyIntent;
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (gate) receivers.RemoveAll(r => r.receiver == receiver);
        }

        // Registered receivers whose filter has the action, the receiver the Intent names, or the
        // app's [BroadcastReceiver] classes whose [IntentFilter] has the action.
        internal static void SendBroadcast(Context context, Intent intent) => Run(() =>
        {
            if (intent.Component?.Type != null)
            {
                ((BroadcastReceiver)Activator.CreateInstance(intent.Component.Type)).OnReceive(Application, intent);
                return;
            }
            List<(Context context, BroadcastReceiver receiver, IntentFilter filter)> matching;
            // Only the action is matched; Android's IntentFilter also checks the categories and
            // the data scheme and type.
            lock (gate) matching = receivers.Where(r => r.filter.Actions.Contains(intent.Action)).ToList();
            foreach (var r in matching) r.receiver.OnReceive(r.context, intent);
            if (Application == null) return;
            foreach (var type in Application.GetType().Assembly.GetTypes())
            {
                if (!typeof(BroadcastReceiver).IsAssignableFrom(type) || type.GetCustomAttribute<BroadcastReceiverAttribute>() == null) continue;
                if (type.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)))
                    ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application, intent);
            }
        });

        internal static void SetAlarm(PendingIntent operation, long triggerAtMillis)
        {
            lock (alarms)
            {
                if (alarms.TryGetValue(operation, out var old)) old.Dispose();
                // The trigger time is always read as wall-clock milliseconds since the Unix epoch,
                // as AlarmManager's RTC types use; a time counted from boot (the ELAPSED_REALTIME
                // types) lies in the past here, so the delay is 0 and the alarm fires at once.
                var delay = Math.Max(0, triggerAtMillis - DateTimeOffset.Now.ToUnixTimeMilliseconds());
                alarms[operation] = new Timer(_ => { lock (alarms) alarms.Remove(operation); operation.Send(); }, null, delay, Timeout.Infinite);
            }
        }

        internal static Java.Lang.Object SystemService(string name, Context context)
        {
            if (name == Context.LayoutInflaterService) return new LayoutInflater(context);
            lock (systemServices)
            {
                if (!systemServices.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        Context.AlarmService => new AlarmManager(),
                        Context.AudioService => new Android.Media.AudioManager(),
                        Context.ConnectivityService => new Android.Net.ConnectivityManager(),
                        Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                        Context.PowerService => new Android.OS.PowerManager(),
                        Context.SensorService => new Android.Hardware.SensorManager(),
                        Context.NotificationService => new NotificationManager(),
                        Context.LocationService => new Android.Locations.LocationManager(),
                        _ => null,
                    };
                    systemServices[name] = service;
                }
                return service;
            }
        }

        internal static void Notify(int id, Notification notification) { lock (Notifications) Notifications[id] = notification; }
        internal static void CancelNotification(int? id) { lock (Notifications) { if (id == null) Notifications.Clear(); else Notifications.Remove(id.Value); } }

        #endregion

        #region Resources

        // Resources.GetString: the field name of the id in the app's Resource.String class, looked up in strings.xml.
        internal static string GetString(int id)
        {
            Load();
            if (!stringNames.TryGetValue(id, out var name)) throw new Resources.NotFoundException("String resource ID #0x" + id.ToString("x"));
            var element = strings?.Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name);
            // A name missing from strings.xml gives the name itself, where Android always has a
            // value for a compiled id; the text is returned raw, without the backslash-escape and
            // quote handling Android applies, and only the default values folder is read, with no
            // locale variants.
            return element == null ? name : element.Value;
        }

        internal static string[] GetStringArray(int id)
        {
            Load();
            if (!arrayNames.TryGetValue(id, out var name)) throw new Resources.NotFoundException("Array resource ID #0x" + id.ToString("x"));
            var element = strings?.Root.Elements("string-array").FirstOrDefault(e => (string)e.Attribute("name") == name);
            return element == null ? new string[0] : element.Elements("item").Select(e => e.Value).ToArray();
        }

        static void Load()
        {
            if (stringNames != null) return;
            stringNames = Names("String");
            arrayNames = Names("Array");
            var path = StringsXml ?? FindStringsXml();
            if (path != null && File.Exists(path)) strings = XDocument.Load(path, LoadOptions.PreserveWhitespace);
        }

        static Dictionary<int, string> Names(string nested)
        {
            var names = new Dictionary<int, string>();
            var type = ResourceClass?.GetNestedType(nested);
            if (type != null)
                foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    names[(int)f.GetValue(null)] = f.Name;
            return names;
        }

        // Resources/values/strings.xml beside the program, or in a project folder above it.
        static string FindStringsXml()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var here = Path.Combine(dir.FullName, "Resources", "values", "strings.xml");
                if (File.Exists(here)) return here;
                var below = dir.GetDirectories().Select(d => Path.Combine(d.FullName, "Resources", "values", "strings.xml")).FirstOrDefault(File.Exists);
                if (below != null) return below;
            }
            return null;
        }

        #endregion
    }
}
