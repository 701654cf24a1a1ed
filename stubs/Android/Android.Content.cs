// Stand-in for the Android framework (Mono.Android): Android.Content, .PM and .Res, holding only what
// this app calls. Strings come from the app's strings.xml; SharedPreferences are JSON files in the
// device's data folder (<data>/shared_prefs), so they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, GrantWriteUriPermission = 2, ClearTask = 32768, NoAnimation = 65536,
        ReorderToFront = 131072, ExcludeFromRecents = 8388608, ClearTop = 67108864, MultipleTask = 134217728,
        NewTask = 268435456, SingleTop = 536870912, NoHistory = 1073741824,
    }
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768 }
    public enum IntentFilterPriority { LowPriority = -1000, HighPriority = 1000 }
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm", AudioService = "audio", ConnectivityService = "connectivity",
            InputMethodService = "input_method", LayoutInflaterService = "layout_inflater", PowerService = "power",
            SensorService = "sensor", NotificationService = "notification";
        public const string LocationService = "location";

        static readonly Resources resources = new Resources();
        static readonly ContentResolver contentResolver = new ContentResolver();
        static readonly PackageManager packageManager = new PackageManager();

        public virtual Context ApplicationContext => Application.Context;
        public virtual Resources Resources => resources;
        public ContentResolver ContentResolver => contentResolver;
        public PackageManager PackageManager => packageManager;
        public string PackageName => AndroidDevice.PackageName;
        public AssetManager Assets => new AssetManager();

        public string GetString(int resId) => Resources.GetString(resId);
        public Java.Lang.Object GetSystemService(string name) => AndroidDevice.SystemService(name, this);
        /// <summary>
        /// Empty in this stub, so no theme is applied, unlike Android.
        /// </summary>
        public virtual void SetTheme(int resid) { }
        public virtual void StartActivity(Intent intent) => AndroidDevice.StartActivity(this, intent, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public ComponentName StartService(Intent service) => AndroidDevice.StartService(service);
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => AndroidDevice.RegisterReceiver(this, receiver, filter);
        public void UnregisterReceiver(BroadcastReceiver receiver) => AndroidDevice.UnregisterReceiver(receiver);
        public void SendBroadcast(Intent intent) => AndroidDevice.SendBroadcast(this, intent);
        public ISharedPreferences GetSharedPreferences(string name, [GeneratedEnum] FileCreationMode mode) => SharedPreferences.Get(name);
    }

    public class ContextWrapper : Context
    {
        Context baseContext;
        public ContextWrapper(Context @base) { baseContext = @base; }
        public Context BaseContext => baseContext ?? this;
        protected void SetBaseContext(Context @base) => baseContext = @base;
    }

    public class ComponentName : Java.Lang.Object
    {
        internal readonly Type Type;
        public ComponentName(Context pkg, Type cls) { Type = cls; }
        /// <summary>
        /// Both arguments are dropped and Type stays null; Android keeps the package and class
        /// names.
        /// </summary>
        public ComponentName(string pkg, string cls) { }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED", ActionGetContent = "android.intent.action.GET_CONTENT",
            ActionMain = "android.intent.action.MAIN", ActionMediaButton = "android.intent.action.MEDIA_BUTTON", ActionPick = "android.intent.action.PICK",
            ActionScreenOff = "android.intent.action.SCREEN_OFF", ActionScreenOn = "android.intent.action.SCREEN_ON", ActionSend = "android.intent.action.SEND",
            ActionView = "android.intent.action.VIEW", ActionChooser = "android.intent.action.CHOOSER", ExtraKeyEvent = "android.intent.extra.KEY_EVENT",
            ExtraStream = "android.intent.extra.STREAM", ExtraText = "android.intent.extra.TEXT", ExtraMimeTypes = "android.intent.extra.MIME_TYPES",
            ExtraIntent = "android.intent.extra.INTENT", ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;
        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component;
            if (o.extras != null) extras = new Bundle(o.extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public Bundle Extras => extras == null ? null : new Bundle(extras);
        Bundle E => extras ??= new Bundle();

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetFlags([GeneratedEnum] ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags([GeneratedEnum] ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetClass(Context packageContext, Type cls) { Component = new ComponentName(packageContext, cls); return this; }

        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.Put(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { E.Put(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { E.PutParcelable(name, value); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { E.PutStringArrayList(name, value); return this; }
        public string GetStringExtra(string name) => extras?.GetString(name);
        public Java.Lang.Object GetParcelableExtra(string name) => extras?.GetParcelable(name);
    }

    public class IntentFilter : Java.Lang.Object
    {
        internal readonly List<string> Actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { Actions.Add(action); }
        public void AddAction(string action) => Actions.Add(action);
        public int Priority { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    // The phone's providers: contacts (AndroidDevice.Contacts, a row picked by the Uri's last number)
    // and files (any other Uri is the file at its path: column "_data", type by extension).
    public class ContentResolver : Java.Lang.Object
    {
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg", [".png"] = "image/png", [".gif"] = "image/gif", [".mp4"] = "video/mp4",
            [".3gp"] = "video/3gpp", [".mp3"] = "audio/mpeg", [".wav"] = "audio/x-wav", [".m4a"] = "audio/mp4", [".pdf"] = "application/pdf",
            [".txt"] = "text/plain", [".doc"] = "application/msword", [".docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            [".xls"] = "application/vnd.ms-excel", [".xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
        };
        internal ContentResolver() { }
        /// <summary>
        /// The selection, its arguments and the sort order are ignored in this stub; Android passes
        /// them to the provider that owns the Uri, which filters and sorts the rows.
        /// </summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            if (!uri.ToString().StartsWith("content://com.android.contacts/"))
                return new Cursor(projection, new List<Dictionary<string, string>> { new Dictionary<string, string> { ["_data"] = uri.Path } });
            var rows = AndroidDevice.Contacts.AsEnumerable();
            // The number is a zero-based position in the contact list, so a Uri ending in /5 gives
            // the sixth row; on Android, the last segment is the row's id.
            if (int.TryParse(uri.LastPathSegment, out var index)) rows = rows.Skip(index).Take(1);
            return new Cursor(projection, rows.ToList());
        }
        /// <summary>
        /// The type comes only from the lowercased extension of the path, so photo.JPG gives
        /// image/jpeg and a path with no extension gives null; Android asks the provider that owns
        /// the Uri.
        /// </summary>
        public string GetType(Android.Net.Uri url) => types.TryGetValue(Path.GetExtension(url.Path).ToLowerInvariant(), out var type) ? type : null;

        sealed class Cursor : Java.Lang.Object, ICursor
        {
            readonly string[] columns;
            readonly List<Dictionary<string, string>> rows;
            int position = -1;
            public Cursor(string[] columns, List<Dictionary<string, string>> rows) { this.columns = columns; this.rows = rows; }
            public int Count => rows.Count;
            public bool MoveToFirst() { position = 0; return rows.Count > 0; }
            public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
            public string GetString(int columnIndex) => rows[position].TryGetValue(columns[columnIndex], out var v) ? v : null;
            public void Close() { }
        }
    }

    public interface ISharedPreferences
    {
        bool Contains(string key);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
    }

    // One JSON file per name: key -> value text (null for a null string).
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly Dictionary<string, SharedPreferences> all = new Dictionary<string, SharedPreferences>();
        readonly string file;
        Dictionary<string, string> values;
        readonly Dictionary<string, string> pending = new Dictionary<string, string>();
        readonly HashSet<string> removed = new HashSet<string>();
        bool clear;

        SharedPreferences(string file)
        {
            this.file = file;
            values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        internal static SharedPreferences Get(string name)
        {
            var file = Path.Combine(AndroidDevice.DataFolder, "shared_prefs", name + ".json");
            lock (all)
            {
                if (!all.TryGetValue(file, out var prefs)) all[file] = prefs = new SharedPreferences(file);
                return prefs;
            }
        }

        string Value(string key) { lock (all) return values.TryGetValue(key, out var v) ? v : null; }
        public bool Contains(string key) { lock (all) return values.ContainsKey(key); }
        public string GetString(string key, string defValue) => Contains(key) ? Value(key) : defValue;
        /// <summary>
        /// A stored value that is not boolean or number text throws FormatException from Parse in
        /// this stub; Android throws ClassCastException for a key of another type.
        /// </summary>
        public bool GetBoolean(string key, bool defValue) => Contains(key) ? bool.Parse(Value(key)) : defValue;
        public int GetInt(string key, int defValue) => Contains(key) ? int.Parse(Value(key)) : defValue;
        /// <summary>
        /// Edit returns this same object, so every editor shares one set of pending changes; on
        /// Android, each Edit call returns a fresh editor.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        ISharedPreferencesEditor Put(string key, string value) { lock (all) { pending[key] = value; removed.Remove(key); } return this; }
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value.ToString());
        public ISharedPreferencesEditor Remove(string key) { lock (all) { removed.Add(key); pending.Remove(key); } return this; }
        public ISharedPreferencesEditor Clear() { lock (all) clear = true; return this; }
        public bool Commit()
        {
            lock (all)
            {
                if (clear) values.Clear();
                foreach (var key in removed) values.Remove(key);
                foreach (var p in pending) values[p.Key] = p.Value;
                pending.Clear(); removed.Clear(); clear = false;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, JsonSerializer.Serialize(values));
            }
            // Always true in this stub; a failed write throws from File.WriteAllText instead,
            // while Android's Commit returns false.
            return true;
        }
    }
}

namespace Android.Content.PM
{
    [Flags] public enum ConfigChanges { Locale = 4, Keyboard = 16, KeyboardHidden = 32, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048 }
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5 }
    public enum Permission { Denied = -1, Granted = 0 }
    [Flags] public enum PackageInfoFlags { Activities = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager() { }
        /// <summary>
        /// The package name and flags are ignored, so any name gets this app's version; Android
        /// throws NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, [GeneratedEnum] PackageInfoFlags flags)
            => new PackageInfo { VersionName = AndroidDevice.VersionName };
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string name) : base(name) { }
        }

        internal Resources() { }
        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public string GetString(int id) => AndroidDevice.GetString(id);
        public string[] GetStringArray(int id) => AndroidDevice.GetStringArray(id);
        // There are no color or drawable resource files; a color is opaque black, a drawable just names its id.
        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.Black;
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable { ResourceId = id };
    }

    // The app ships no assets here.
    public class AssetManager : Java.Lang.Object
    {
        internal AssetManager() { }
        public string[] List(string path) => new string[0];
        public Stream Open(string fileName) => throw new Java.IO.FileNotFoundException(fileName);
    }
}
