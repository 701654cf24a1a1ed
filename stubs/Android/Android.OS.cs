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
        /// <summary>
        /// A fixed emulator model name in this stub, unlike Android, where Build.MODEL reports the
        /// device's own model.
        /// </summary>
        public static string Model => "Android SDK built for x86_64";
        public class VERSION : Java.Lang.Object
        {
            // Marshmallow: the level the app's own version checks (keystore, alarms, permissions) turn on.
            public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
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
        public void PutString(string key, string value) => Put(key, value);
        public string GetString(string key) => Get(key) as string;
        public void PutParcelable(string key, IParcelable value) => Put(key, value);
        public Java.Lang.Object GetParcelable(string key) => Get(key) as Java.Lang.Object;
        public void PutStringArrayList(string key, IList<string> value) => Put(key, value);
    }

    public class Handler : Java.Lang.Object { }

    public class PowerManager : Java.Lang.Object
    {
        public const string ActionDeviceIdleModeChanged = "android.os.action.DEVICE_IDLE_MODE_CHANGED";
        public const int ProximityScreenOffWakeLock = 32;
        internal PowerManager() { }
        /// <summary>
        /// Always false in this stub, so idle mode never shows as active, unlike Android.
        /// </summary>
        public bool IsDeviceIdleMode => false;
        /// <summary>
        /// The flags and tag are ignored, and Acquire and Release only keep a count, holding no
        /// real lock.
        /// </summary>
        public WakeLock NewWakeLock([GeneratedEnum] WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        public sealed class WakeLock : Java.Lang.Object
        {
            int count;
            bool counted = true;
            internal WakeLock() { }
            public bool IsHeld => count > 0;
            public void Acquire() => count = counted ? count + 1 : 1;
            /// <summary>
            /// A reference-counted release below zero stays at zero here, where Android throws an
            /// under-locked RuntimeException.
            /// </summary>
            public void Release() => count = counted ? Math.Max(0, count - 1) : 0;
            public void SetReferenceCounted(bool value) => counted = value;
        }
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
        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        /// <summary>
        /// For an opaque Uri such as tel:123 this returns the scheme-specific part (123), where
        /// Android's Path gives null.
        /// </summary>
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
    }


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
        /// <summary>
        /// Writes to standard error and returns 0, where Android's Log returns the number of bytes
        /// written.
        /// </summary>
        public static int Info(string tag, string msg) { Console.Error.WriteLine($"I/{tag}: {msg}"); return 0; }
        public static int Error(string tag, string msg) { Console.Error.WriteLine($"E/{tag}: {msg}"); return 0; }
    }

    [Flags] public enum Base64Flags { Default = 0, NoWrap = 2 }

    public static class Base64
    {
        /// <summary>
        /// The flags are ignored, and malformed input throws .NET's FormatException, where
        /// Android's decoder throws IllegalArgumentException.
        /// </summary>
        public static byte[] Decode(string str, [GeneratedEnum] Base64Flags flags) => Convert.FromBase64String(str);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Preset to 1080 by 1920 at density 3 here, where a new Android DisplayMetrics holds zeros
        /// until filled.
        /// </summary>
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3f;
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
        public const string ExtraState = "state", ExtraStateIdle = "IDLE", ExtraStateOffhook = "OFFHOOK";
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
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
    }

    public enum ThumbnailKind { MiniKind = 1, FullScreenKind = 2, MicroKind = 3 }

    public class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ActionVideoCapture = "android.media.action.VIDEO_CAPTURE",
            ExtraOutput = "output";

        public class Audio : Java.Lang.Object
        {
            public class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/audio/media");
            }
        }
    }

    public class ContactsContract : Java.Lang.Object
    {
        public class Contacts : Java.Lang.Object
        {
            public static class InterfaceConsts { public const string DisplayName = "display_name"; }
        }

        public class CommonDataKinds : Java.Lang.Object
        {
            public class Phone : Java.Lang.Object
            {
                public static Android.Net.Uri ContentUri => Android.Net.Uri.Parse("content://com.android.contacts/data/phones");
                public static class InterfaceConsts { public const string Data1 = "data1", Data2 = "data2", Data3 = "data3"; }
            }
        }
    }
}
