// Stand-in for the Android framework (Mono.Android): Android.App, holding only what this app calls.
// Activities, services and dialogs run in memory; AndroidDevice (Runtime.cs) keeps their stack.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }
    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }
    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }
    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool ExcludeFromRecents { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string[] DataMimeTypes { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
    public sealed class UsesFeatureAttribute : Attribute
    {
        public UsesFeatureAttribute(string name) { Name = name; }
        public string Name { get; }
        public bool Required { get; set; }
    }

    public class Application : ContextWrapper
    {
        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }

        internal readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();
        static Application current;

        public Application() : base(null) { current = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(null) { current = this; }

        public static Context Context => current;
        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Add(callback);
    }

    public class Activity : ContextThemeWrapper
    {
        internal const int Destroyed = 0, Initialized = 1, Created = 2, Stopped = 3, Started = 4, Resumed = 5;
        internal int state = Initialized;
        internal Activity Caller;
        internal int RequestCode = -1;
        internal readonly Android.Widget.FrameLayout content;
        IMenu optionsMenu;
        Window window;

        public Activity() : base(null)
        {
            content = new Android.Widget.FrameLayout(this) { Id = Android.Resource.Id.Content };
        }

        internal void Attach(Context application, Intent intent, Activity caller, int requestCode)
        {
            SetBaseContext(application);
            Intent = intent;
            Caller = caller;
            RequestCode = requestCode;
        }

        public Intent Intent { get; set; }
        public Window Window => window ??= new Window();
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual MenuInflater MenuInflater => new MenuInflater();
        public string LocalClassName => GetType().FullName;
        public bool IsFinishing { get; private set; }
        public ActionMode CurrentActionMode { get; internal set; }
        // The screen's view tree, with the content view and fragments in it (for the host).
        public Android.Widget.FrameLayout ContentView => content;
        public IMenu OptionsMenu => optionsMenu;

        protected virtual void OnCreate(Bundle savedInstanceState) => AndroidDevice.LifecycleCallback(c => c.OnActivityCreated(this, savedInstanceState));
        protected virtual void OnStart() => AndroidDevice.LifecycleCallback(c => c.OnActivityStarted(this));
        protected virtual void OnRestart() { }
        protected virtual void OnResume() => AndroidDevice.LifecycleCallback(c => c.OnActivityResumed(this));
        protected virtual void OnPause() => AndroidDevice.LifecycleCallback(c => c.OnActivityPaused(this));
        protected virtual void OnStop() => AndroidDevice.LifecycleCallback(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() => AndroidDevice.LifecycleCallback(c => c.OnActivityDestroyed(this));
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public virtual void SetContentView(int layoutResID)
        {
            content.RemoveAllViews();
            content.AddView(new LayoutInflater(this).Inflate(layoutResID, null));
        }
        public virtual void SetContentView(View view)
        {
            content.RemoveAllViews();
            content.AddView(view);
        }
        public virtual void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            content.AddView(view);
        }
        public virtual View FindViewById(int id) => FindViewById<View>(id);
        // A view not there yet is made in the content view's layout.
        public T FindViewById<T>(int id) where T : View
            => content.Find(id) == null && content.GetChildAt(0) is ViewGroup layout ? layout.FindViewById<T>(id) : content.FindViewById<T>(id);
        /// <summary>
        /// Always returns true and changes nothing in this stub; Android returns whether the
        /// feature is supported and applies it to the window.
        /// </summary>
        public bool RequestWindowFeature([GeneratedEnum] WindowFeatures featureId) => true;

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            AndroidDevice.Finish(this);
        }
        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidDevice.StartActivity(this, intent, requestCode);
        public override void StartActivity(Intent intent) => AndroidDevice.StartActivity(this, intent, -1);
        public void RunOnUiThread(Action action) => AndroidDevice.RunOnUiThread(action);
        public ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
            => ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);

        public ActionMode StartActionMode(ActionMode.ICallback callback)
        {
            var mode = new ActionMode(this, callback);
            if (!callback.OnCreateActionMode(mode, mode.Menu)) return null;
            callback.OnPrepareActionMode(mode, mode.Menu);
            CurrentActionMode = mode;
            return mode;
        }

        void CreateOptionsMenu()
        {
            optionsMenu = new MenuImpl(this);
            OnCreateOptionsMenu(optionsMenu);
        }

        internal void SelectMenuItem(int itemId)
        {
            if (CurrentActionMode != null) { CurrentActionMode.Click(CurrentActionMode.Menu.FindItem(itemId)); return; }
            var item = optionsMenu?.FindItem(itemId) ?? new MenuImpl(this).FindItem(itemId);
            if (!OnOptionsItemSelected(item) && itemId == Android.Resource.Id.Home) OnBackPressed();
        }

        internal virtual void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        /// <summary>
        /// Every requested permission is reported Granted and no prompt is shown in this stub; on
        /// Android the user may deny, and those results arrive as Denied.
        /// </summary>
        internal void DeliverPermissions(int requestCode, string[] permissions) =>
            OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray());

        internal virtual void PerformCreate()
        {
            // OnCreate always gets a null bundle in this stub; when Android recreates an activity,
            // it passes the state saved earlier.
            OnCreate(null);
            state = Created;
        }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformRestart() { OnRestart(); PerformStart(); }
        internal virtual void PerformStart() { OnStart(); state = Started; }
        internal virtual void PerformResume()
        {
            OnResume();
            state = Resumed;
            if (optionsMenu == null) CreateOptionsMenu();
        }
        internal virtual void PerformPause() { OnPause(); state = Started; }
        internal virtual void PerformStop() { OnStop(); state = Stopped; }
        internal virtual void PerformDestroy()
        {
            OnDestroy();
            state = Destroyed;
            lock (AndroidDevice.Dialogs) foreach (var d in AndroidDevice.Dialogs.Where(d => d.Context == this).ToList()) d.Dismiss();
            lock (AndroidDevice.Snackbars) foreach (var s in AndroidDevice.Snackbars.Where(s => s.Anchor.Context == this).ToList()) s.Dismiss();
        }
    }

    public class Service : ContextWrapper
    {
        public Service() : base(null) { }
        internal void Attach(Context application) => SetBaseContext(application);
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual IBinder OnBind(Intent intent) => null;
        public virtual void OnDestroy() { }
        public virtual void OnTaskRemoved(Intent rootIntent) { }
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        View view;
        Window window;
        public Dialog(Context context) { Context = context; }
        /// <summary>
        /// The theme id is ignored in this stub; Android styles the dialog with it.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }
        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        // What the dialog shows, for the host: its title, message and custom view.
        public string Title { get; protected set; }
        public virtual string Message { get; protected set; }
        public View ContentView => view;
        public Window Window => window ??= new Window();

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            lock (AndroidDevice.Dialogs) AndroidDevice.Dialogs.Add(this);
        }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            lock (AndroidDevice.Dialogs) AndroidDevice.Dialogs.Remove(this);
        }
        public virtual void Cancel()
        {
            Dismiss();
        }
        public void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void SetTitle(string title) => Title = title;
        public virtual void SetTitle(int titleId) => Title = Context.GetString(titleId);
        public virtual void SetContentView(View view) => this.view = view;
    }

    public class AlertDialog : Dialog
    {
        internal readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        internal string[] items;
        internal EventHandler<DialogClickEventArgs> itemsHandler;
        protected AlertDialog(Context context) : base(context) { }

        public int Icon { get; private set; }
        public IReadOnlyList<string> Items => items;
        // The buttons shown, by DialogButtonType (-1 positive, -2 negative, -3 neutral), with their labels.
        public IReadOnlyDictionary<int, string> Buttons => buttons.ToDictionary(b => b.Key, b => b.Value.text);

        public void SetMessage(string message) => Message = message;
        public void SetIcon(int resId) => Icon = resId;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler);
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);
        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);
        public void SetView(View view) => SetContentView(view);

        internal void Click(int which)
        {
            if (which >= 0) itemsHandler?.Invoke(this, new DialogClickEventArgs(which));
            else if (buttons.TryGetValue(which, out var button)) button.handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            /// <summary>
            /// The theme id is ignored here, unlike Android.
            /// </summary>
            public Builder(Context context, int themeResId) : this(context) { }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetTitle(int titleId) { dialog.SetTitle(titleId); return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public Builder SetView(View view) { dialog.SetView(view); return this; }
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-1, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-2, text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-3, text, handler); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { dialog.items = items; dialog.itemsHandler = handler; return this; }
            /// <summary>
            /// Returns the one dialog this builder has filled, so calling Create twice gives the
            /// same object; Android builds a new dialog on each call.
            /// </summary>
            public AlertDialog Create() => dialog;
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        static readonly Dictionary<(bool, int, Type, string), PendingIntent> all = new Dictionary<(bool, int, Type, string), PendingIntent>();
        readonly bool broadcast;
        Intent intent;
        PendingIntent(bool broadcast, Intent intent) { this.broadcast = broadcast; this.intent = intent; }

        static PendingIntent Get(bool broadcast, int requestCode, Intent intent)
        {
            lock (all)
            {
                // Flags are ignored in this stub. A match on kind, request code, target class and
                // action always takes the new intent, as if UpdateCurrent were set, and NoCreate
                // never yields null. Android also compares data, type and categories, and honours
                // the flags.
                var key = (broadcast, requestCode, intent.Component?.Type, intent.Action);
                if (all.TryGetValue(key, out var pending)) pending.intent = intent;
                else all[key] = pending = new PendingIntent(broadcast, intent);
                return pending;
            }
        }
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => Get(true, requestCode, intent);
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => Get(false, requestCode, intent);
        public void Send()
        {
            var context = AndroidDevice.Application;
            if (broadcast) context.SendBroadcast(intent);
            else context.StartActivity(intent);
        }
    }

    public class AlarmManager : Java.Lang.Object
    {
        internal AlarmManager() { }
        /// <summary>
        /// The AlarmType is ignored, so triggerAtMillis is passed on whatever clock the type names;
        /// Android reads it as wall-clock time for the Rtc types and as time since boot for the
        /// ElapsedRealtime types.
        /// </summary>
        public void Set([GeneratedEnum] AlarmType type, long triggerAtMillis, PendingIntent operation) => AndroidDevice.SetAlarm(operation, triggerAtMillis);
        public void SetAndAllowWhileIdle([GeneratedEnum] AlarmType type, long triggerAtMillis, PendingIntent operation) => AndroidDevice.SetAlarm(operation, triggerAtMillis);
    }

    // What a notification shows; the host reads them in AndroidDevice.Notifications and may tap one.
    public class Notification : Java.Lang.Object
    {
        public string ContentTitle { get; internal set; }
        public string ContentText { get; internal set; }
        public int SmallIcon { get; internal set; }
        public PendingIntent ContentIntent { get; set; }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { n.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { n.ContentText = text; return this; }
            public Builder SetSmallIcon(int icon) { n.SmallIcon = icon; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            /// <summary>
            /// Auto-cancel is ignored in this stub; on Android, tapping such a notification removes
            /// it.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Notification Build() => n;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }
        public void Notify(int id, Notification notification) => AndroidDevice.Notify(id, notification);
        public void Cancel(int id) => AndroidDevice.CancelNotification(id);
        public void CancelAll() => AndroidDevice.CancelNotification(null);
    }
}
