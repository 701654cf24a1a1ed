// Stand-in for the Android framework (Mono.Android): Android.OS, Android.Net, Android.Util,
// Android.Telephony, Android.Provider and Android.Database, holding only what this app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29 }
    [Flags] public enum WakeLockFlags { Partial = 1, ScreenDim = 6, ScreenBright = 10, Full = 26, ProximityScreenOff = 32, AcquireCausesWakeup = 268435456, OnAfterRelease = 536870912 }

    public interface IParcelable { }
    public interface IBinder { }

    public class Build : Java.Lang.Object
    {
        public static string Model => "Android SDK built for x86_64";
        public static string Manufacturer => "Google";
        public class VERSION : Java.Lang.Object
        {
            // Marshmallow: the level the app's own version checks (keystore, alarms, permissions) turn on.
            public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
            public static string Release => "6.0";
        }
    }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> map;
        public Bundle() { map = new Dictionary<string, object>(); }
        public Bundle(Bundle b) { map = new Dictionary<string, object>(b.map); }
        internal void Put(string key, object value) { lock (map) map[key] = value; }
        internal object Get(string key) { lock (map) return map.TryGetValue(key, out var v) ? v : null; }
        public bool ContainsKey(string key) { lock (map) return map.ContainsKey(key); }
        public ICollection<string> KeySet() { lock (map) return map.Keys.ToList(); }
        public void Remove(string key) { lock (map) map.Remove(key); }
        public void PutString(string key, string value) => Put(key, value);
        public string GetString(string key) => Get(key) as string;
        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
        public void PutInt(string key, int value) => Put(key, value);
        public int GetInt(string key) => GetInt(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key) is int i ? i : defaultValue;
        public void PutLong(string key, long value) => Put(key, value);
        public long GetLong(string key) => GetLong(key, 0);
        public long GetLong(string key, long defaultValue) => Get(key) is long l ? l : defaultValue;
        public void PutBoolean(string key, bool value) => Put(key, value);
        public bool GetBoolean(string key) => GetBoolean(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key) is bool b ? b : defaultValue;
        public void PutParcelable(string key, IParcelable value) => Put(key, value);
        public Java.Lang.Object GetParcelable(string key) => Get(key) as Java.Lang.Object;
        public void PutStringArrayList(string key, IList<string> value) => Put(key, value);
        public IList<string> GetStringArrayList(string key) => Get(key) as IList<string>;
    }

    // Runs its work on the UI looper (AndroidDevice.Run), the delayed work after the delay.
    public class Handler : Java.Lang.Object
    {
        readonly HashSet<object> removed = new HashSet<object>();
        public Handler() { }
        public Handler(Looper looper) { }
        public bool Post(Action action) => PostDelayed(action, 0);
        public bool Post(Java.Lang.IRunnable r) => PostDelayed(r, 0);
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) => Schedule(r, r.Run, delayMillis);
        public bool PostDelayed(Action action, long delayMillis) => Schedule(action, action, delayMillis);
        public void RemoveCallbacks(Java.Lang.IRunnable r) { lock (removed) removed.Add(r); }
        public void RemoveCallbacks(Action action) { lock (removed) removed.Add(action); }
        bool Schedule(object key, Action action, long delayMillis)
        {
            lock (removed) removed.Remove(key);
            AndroidDevice.RunLater(() => { lock (removed) if (removed.Contains(key)) return; action(); }, delayMillis);
            return true;
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        Looper() { }
        public static Looper MainLooper { get; } = new Looper();
    }

    public class PowerManager : Java.Lang.Object
    {
        public const string ActionDeviceIdleModeChanged = "android.os.action.DEVICE_IDLE_MODE_CHANGED";
        public const int ProximityScreenOffWakeLock = 32;
        internal PowerManager() { }
        public bool IsDeviceIdleMode => false;
        public bool IsScreenOn => true;
        public bool IsIgnoringBatteryOptimizations(string packageName) => true;
        public WakeLock NewWakeLock([GeneratedEnum] WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        public sealed class WakeLock : Java.Lang.Object
        {
            int count;
            bool counted = true;
            internal WakeLock() { }
            public bool IsHeld => count > 0;
            public void Acquire() => count = counted ? count + 1 : 1;
            public void Release() => count = counted ? Math.Max(0, count - 1) : 0;
            public void SetReferenceCounted(bool value) => counted = value;
        }
    }

    public class Environment : Java.Lang.Object
    {
        public const string DirectoryPictures = "Pictures", DirectoryDownloads = "Download", DirectoryDcim = "DCIM";
        // The shared storage is a folder of the device's data folder.
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Directory.CreateDirectory(Path.Combine(AndroidDevice.DataFolder, "sdcard")).FullName);
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Directory.CreateDirectory(Path.Combine(ExternalStorageDirectory.Path, type)).FullName);
        public static string ExternalStorageState => "mounted";
    }
}

namespace Android.Net
{
    // "scheme:[//authority]path[?query][#fragment]"; a path for file: and content: Uris.
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        public string Path
        {
            get
            {
                var rest = Scheme == null ? text : text.Substring(Scheme.Length + 1);
                if (rest.StartsWith("//")) { var slash = rest.IndexOf('/', 2); rest = slash < 0 ? "" : rest.Substring(slash); }
                var end = rest.IndexOfAny(new[] { '?', '#' });
                return System.Uri.UnescapeDataString(end < 0 ? rest : rest.Substring(0, end));
            }
        }
        public string LastPathSegment => Path.Split('/').LastOrDefault(s => s.Length > 0);
        public override string ToString() => text;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo() { }
        public bool IsAvailable => AndroidDevice.NetworkConnected;
        public bool IsConnected => AndroidDevice.NetworkConnected;
        public bool IsConnectedOrConnecting => AndroidDevice.NetworkConnected;
        public ConnectivityType Type => ConnectivityType.Wifi;
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1 }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public const string ActionBackgroundDataSettingChanged = "android.net.conn.BACKGROUND_DATA_SETTING_CHANGED";
        internal ConnectivityManager() { }
        public NetworkInfo ActiveNetworkInfo => AndroidDevice.NetworkConnected ? new NetworkInfo() : null;
        public bool BackgroundDataSetting => true;
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public static class Log
    {
        public static int Info(string tag, string msg) { Console.Error.WriteLine($"I/{tag}: {msg}"); return 0; }
        public static int Debug(string tag, string msg) { Console.Error.WriteLine($"D/{tag}: {msg}"); return 0; }
        public static int Error(string tag, string msg) { Console.Error.WriteLine($"E/{tag}: {msg}"); return 0; }
        public static int Warn(string tag, string msg) { Console.Error.WriteLine($"W/{tag}: {msg}"); return 0; }
    }

    [Flags] public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2 }

    public static class Base64
    {
        public static byte[] Decode(string str, [GeneratedEnum] Base64Flags flags) => Convert.FromBase64String(str);
        public static string EncodeToString(byte[] input, [GeneratedEnum] Base64Flags flags) => Convert.ToBase64String(input);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xxhigh;
    }

    public enum DisplayMetricsDensity { Medium = 160, High = 240, Xhigh = 320, Xxhigh = 480 }
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public static class TypedValue
    {
        public static float ApplyDimension([GeneratedEnum] ComplexUnitType unit, float value, DisplayMetrics metrics)
            => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }

    public class SparseBooleanArray : Java.Lang.Object
    {
        readonly SortedDictionary<int, bool> values = new SortedDictionary<int, bool>();
        public void Put(int key, bool value) => values[key] = value;
        public bool Get(int key) => values.TryGetValue(key, out var v) && v;
        public void Delete(int key) => values.Remove(key);
        public void Clear() => values.Clear();
        public int Size() => values.Count;
        public int KeyAt(int index) => values.Keys.ElementAt(index);
        public bool ValueAt(int index) => values.Values.ElementAt(index);
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        public const string ExtraState = "state", ExtraStateIdle = "IDLE", ExtraStateOffhook = "OFFHOOK", ExtraStateRinging = "RINGING";
        public const string ActionPhoneStateChanged = "android.intent.action.PHONE_STATE";
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        void Close();
    }
}

namespace Android.Provider
{
    public class Settings : Java.Lang.Object
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";
        public const string ActionSettings = "android.settings.SETTINGS";
    }

    public enum ThumbnailKind { MiniKind = 1, FullScreenKind = 2, MicroKind = 3 }

    public class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ActionVideoCapture = "android.media.action.VIDEO_CAPTURE",
            ExtraOutput = "output", ExtraVideoQuality = "android.intent.extra.videoQuality", ExtraDurationLimit = "android.intent.extra.durationLimit";

        public class Audio : Java.Lang.Object
        {
            public class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/audio/media");
            }
        }

        public class Images : Java.Lang.Object
        {
            public class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }

    public class ContactsContract : Java.Lang.Object
    {
        public class Contacts : Java.Lang.Object
        {
            public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse("content://com.android.contacts/contacts");
            public static class InterfaceConsts { public const string DisplayName = "display_name", Id = "_id"; }
        }

        public class CommonDataKinds : Java.Lang.Object
        {
            public class Phone : Java.Lang.Object
            {
                public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse("content://com.android.contacts/data/phones");
                public const string Number = "data1";
                public static class InterfaceConsts { public const string Data1 = "data1", Data2 = "data2", Data3 = "data3", DisplayName = "display_name"; }
            }
        }
    }
}
