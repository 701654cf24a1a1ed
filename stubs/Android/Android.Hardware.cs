// Stand-in for the Android framework (Mono.Android): Android.Hardware, Android.Media, Android.Webkit
// and Android.Security, holding only what this app calls. The camera "takes" AndroidDevice.CameraPicture
// (or a random picture); sound and video play nothing (a player keeps its state and duration);
// a web view loads a page's text and links.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Android.Hardware
{
    public enum SensorType { Accelerometer = 1, Light = 5, Proximity = 8 }
    public enum SensorDelay { Fastest = 0, Game = 1, Ui = 2, Normal = 3 }
    public enum SensorStatus { NoContact = -1, Unreliable = 0, AccuracyLow = 1, AccuracyMedium = 2, AccuracyHigh = 3 }

    public interface ISensorEventListener
    {
        void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy);
        void OnSensorChanged(SensorEvent e);
    }

    public class Sensor : Java.Lang.Object
    {
        internal Sensor(SensorType type) { Type = type; }
        public SensorType Type { get; }
        /// <summary>
        /// Fixed at 5 for every sensor type, where Android reports each device sensor's own range.
        /// </summary>
        public float MaximumRange => 5f;
    }

    public class SensorEvent : Java.Lang.Object
    {
        internal SensorEvent(Sensor sensor, IList<float> values) { Sensor = sensor; Values = values; }
        public Sensor Sensor { get; }
        public IList<float> Values { get; }
    }

    // Has the sensors; none of them reports a change.
    public class SensorManager : Java.Lang.Object
    {
        internal SensorManager() { }
        /// <summary>
        /// Never null here, whereas Android returns null for a sensor the device lacks.
        /// </summary>
        public Sensor GetDefaultSensor([GeneratedEnum] SensorType type) => new Sensor(type);
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, [GeneratedEnum] SensorDelay rateUs) => true;
        public void UnregisterListener(ISensorEventListener listener) { }
    }

    public class Camera : Java.Lang.Object
    {
        public interface IPictureCallback { void OnPictureTaken(byte[] data, Camera camera); }
        public interface IPreviewCallback { void OnPreviewFrame(byte[] data, Camera camera); }
        public interface IShutterCallback { void OnShutter(); }

        public class Parameters : Java.Lang.Object
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();
            internal Parameters() { }
            public void Set(string key, string value) => values[key] = value;
            public void SetRotation(int rotation) => values["rotation"] = rotation.ToString();
        }

        readonly Parameters parameters = new Parameters();
        Camera() { }
        /// <summary>
        /// Always 2, and Open never fails, where Android gives the device's count and Open throws
        /// when the camera cannot be opened.
        /// </summary>
        public static int NumberOfCameras => 2;
        public static Camera Open() => new Camera();
        public static Camera Open(int cameraId) => new Camera();
        /// <summary>
        /// Returns the same object every time, so edits take effect without SetParameters, which
        /// ignores its argument. Android returns a fresh copy that only SetParameters applies.
        /// </summary>
        public Parameters GetParameters() => parameters;
        public void SetParameters(Parameters @params) { }
        public void SetDisplayOrientation(int degrees) { }
        public void SetPreviewDisplay(ISurfaceHolder holder) { }
        public void SetPreviewCallback(IPreviewCallback cb) { }
        public void StartPreview() { }
        public void StopPreview() { }
        public void Release() { }

        public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg) => Runtime.AndroidDevice.Run(() =>
        {
            shutter?.OnShutter();
            raw?.OnPictureTaken(null, this);
            jpeg?.OnPictureTaken(Runtime.AndroidDevice.CameraPicture ?? RandomPicture(), this);
        });

        static byte[] RandomPicture()
        {
            var rgb = new byte[640 * 480 * 3];
            RandomNumberGenerator.Fill(rgb);
            return Bitmap.Png(640, 480, Enumerable.Range(0, 640 * 480).Select(i => unchecked((int)0xFF000000) | (rgb[3 * i] << 16) | (rgb[3 * i + 1] << 8) | rgb[3 * i + 2]).ToArray());
        }
    }
}

namespace Android.Media
{
    public enum Mode { Invalid = -2, Current = -1, Normal = 0, Ringtone = 1, InCall = 2, InCommunication = 3 }
    public enum Orientation { Undefined = 0, Normal = 1, Rotate180 = 3, Rotate90 = 6, Rotate270 = 8 }

    public enum AudioSource { Default = 0, Mic = 1, VoiceCommunication = 7 }
    public enum ChannelIn { Default = 1, Mono = 16, Stereo = 12 }
    public enum Encoding { Default = 1, Pcm16bit = 2, Pcm8bit = 3 }

    // The microphone hears silence, delivered in real time.
    public class AudioRecord : Java.Lang.Object
    {
        readonly int bytesPerSecond;
        bool recording;
        public AudioRecord([GeneratedEnum] AudioSource audioSource, int sampleRateInHz, [GeneratedEnum] ChannelIn channelConfig, [GeneratedEnum] Encoding audioFormat, int bufferSizeInBytes)
        {
            bytesPerSecond = sampleRateInHz * (channelConfig == ChannelIn.Stereo ? 2 : 1) * (audioFormat == Encoding.Pcm8bit ? 1 : 2);
        }
        /// <summary>
        /// Ignores channel and encoding and never returns an error code: 8000 Hz gives 8000 / 25 *
        /// 2 = 640 bytes. Android's value depends on the device and is negative for unsupported
        /// settings.
        /// </summary>
        public static int GetMinBufferSize(int sampleRateInHz, [GeneratedEnum] ChannelIn channelConfig, [GeneratedEnum] Encoding audioFormat) => sampleRateInHz / 25 * 2;
        public void StartRecording() => recording = true;
        public void Stop() => recording = false;
        public void Release() => recording = false;
        public int Read(byte[] audioData, int offsetInBytes, int sizeInBytes)
        {
            System.Threading.Thread.Sleep((int)(1000L * sizeInBytes / bytesPerSecond));
            if (!recording) return 0;
            Array.Clear(audioData, offsetInBytes, sizeInBytes);
            return sizeInBytes;
        }
    }

    public class AudioManager : Java.Lang.Object
    {
        internal AudioManager() { }
        public Mode Mode { get; set; } = Mode.Normal;
        public bool SpeakerphoneOn { get; set; }
        public void RegisterMediaButtonEventReceiver(ComponentName eventReceiver) { }
    }

    // Plays nothing, but keeps the player's state: Prepare reads the file's duration (a WAV file's,
    // from its header; other sounds have none), Start plays from where a pause left it (from the
    // start once completed), and the sound completes when the rest of its duration has passed.
    public class MediaPlayer : Java.Lang.Object
    {
        int position, run;
        DateTime started;
        /// <summary>
        /// Not prepared, unlike Android's Create, so Duration stays 0 and Start completes at once.
        /// Prepare would try to open a file named "res:" plus the id.
        /// </summary>
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer { DataSource = "res:" + resid };
        public int VideoWidth => 0;
        public int VideoHeight => 0;
        public string DataSource { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool Looping { get; set; }
        public int Duration { get; private set; }
        public event EventHandler Completion;
        public void SetDataSource(string path) => DataSource = path;
        public void Prepare()
        {
            var header = new byte[44];
            using (var file = System.IO.File.OpenRead(DataSource)) file.Read(header, 0, header.Length);
            // Canonical PCM WAV: byte rate at 28, data size at 40.
            Duration = System.Text.Encoding.ASCII.GetString(header, 8, 4) == "WAVE" ? (int)(BitConverter.ToUInt32(header, 40) * 1000L / BitConverter.ToInt32(header, 28)) : 0;
            position = 0;
        }
        public void Start()
        {
            if (IsPlaying) return;
            if (position >= Duration) position = 0;
            IsPlaying = true;
            started = DateTime.UtcNow;
            var current = ++run;
            if (!Looping) Runtime.AndroidDevice.RunLater(() => { if (!IsPlaying || run != current) return; IsPlaying = false; position = Duration; Completion?.Invoke(this, EventArgs.Empty); }, Duration - position);
        }
        public void Pause()
        {
            if (IsPlaying) position = Math.Min(Duration, position + (int)(DateTime.UtcNow - started).TotalMilliseconds);
            IsPlaying = false;
        }
        public void Stop() { IsPlaying = false; position = 0; }
        public void Reset() { IsPlaying = false; DataSource = null; Duration = 0; position = 0; }
        public void Release() => IsPlaying = false;

    }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public ExifInterface(string filename) { }
        // The pictures carry no EXIF data here.
        public int GetAttributeInt(string tag, int defaultValue) => defaultValue;
    }

    public static class ThumbnailUtils
    {
        // A blank frame of the micro size (96 x 96): no video is decoded here.
        public static Bitmap CreateVideoThumbnail(string filePath, [GeneratedEnum] Android.Provider.ThumbnailKind kind) => Bitmap.CreateBitmap(96, 96, Bitmap.Config.Argb8888);
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings() { }
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    // Loads the page over HTTP and keeps its text and links (no script, no styles), reporting it as
    // started and finished; a link followed goes to the client first, as a tap on it does.
    public class WebView : Android.Widget.AbsoluteLayout
    {
        static readonly HttpClient http = new HttpClient();
        WebViewClient client;
        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public string Page { get; private set; }
        public List<(string Text, string Url)> Links { get; } = new List<(string, string)>();
        public void SetWebViewClient(WebViewClient client) => this.client = client;
        public void LoadUrl(string url)
        {
            Url = url;
            Runtime.AndroidDevice.Run(() => client?.OnPageStarted(this, url, null));
            Task.Run(async () =>
            {
                string html;
                try { html = await http.GetStringAsync(url); }
                catch (Exception e) { html = "Webpage not available: " + e.Message; }
                Runtime.AndroidDevice.Run(() =>
                {
                    if (Url != url) return;
                    Links.Clear();
                    foreach (Match a in Regex.Matches(html, "<a [^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.Singleline))
                        Links.Add((Text(a.Groups[2].Value), new Uri(new Uri(url), WebUtility.HtmlDecode(a.Groups[1].Value)).AbsoluteUri));
                    Page = Text(html);
                    client?.OnPageFinished(this, url);
                });
            });
        }

        // A tap on a link: the client may take it, else the view loads it.
        public void FollowLink(string url) => Runtime.AndroidDevice.Run(() => { if (client?.ShouldOverrideUrlLoading(this, url) != true) LoadUrl(url); });

        static string Text(string html) => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), "\\s+", " ").Trim());
    }
}

namespace Android.Security
{
    internal interface IKeystoreSpec { string Alias { get; } }

    public sealed class KeyPairGeneratorSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec, IKeystoreSpec
    {
        KeyPairGeneratorSpec(string alias) { KeystoreAlias = alias; }
        public string KeystoreAlias { get; }
        string IKeystoreSpec.Alias => KeystoreAlias;

        public sealed class Builder : Java.Lang.Object
        {
            string alias;
            public Builder(Context context) { }
            public Builder SetAlias(string alias) { this.alias = alias; return this; }
            public Builder SetSubject(Javax.Security.Auth.X500.X500Principal subject) => this;
            public Builder SetSerialNumber(Java.Math.BigInteger serialNumber) => this;
            public Builder SetStartDate(Java.Util.Date startDate) => this;
            public Builder SetEndDate(Java.Util.Date endDate) => this;
            /// <summary>
            /// Builds with a null alias if SetAlias was not called, and drops the subject, serial
            /// number and dates, where Android's Build throws when the alias is missing.
            /// </summary>
            public KeyPairGeneratorSpec Build() => new KeyPairGeneratorSpec(alias);
        }
    }
}

namespace Android.Security.Keystore
{
    [Flags] public enum KeyStorePurpose { Encrypt = 1, Decrypt = 2, Sign = 4, Verify = 8 }

    public static class KeyProperties
    {
        public const string DigestSha256 = "SHA-256", DigestSha512 = "SHA-512", EncryptionPaddingRsaPkcs1 = "PKCS1Padding", KeyAlgorithmRsa = "RSA";
    }

    public sealed class KeyGenParameterSpec : Java.Lang.Object, Java.Security.Spec.IAlgorithmParameterSpec, IKeystoreSpec
    {
        KeyGenParameterSpec(string alias) { KeystoreAlias = alias; }
        public string KeystoreAlias { get; }
        string IKeystoreSpec.Alias => KeystoreAlias;

        public sealed class Builder : Java.Lang.Object
        {
            readonly string alias;
            /// <summary>
            /// Keeps only the alias and drops purposes, digests, paddings and validity dates, so
            /// nothing limits how the key is used, unlike Android's keystore.
            /// </summary>
            public Builder(string keystoreAlias, [GeneratedEnum] KeyStorePurpose purposes) { alias = keystoreAlias; }
            public Builder SetKeyValidityStart(Java.Util.Date startDate) => this;
            public Builder SetKeyValidityEnd(Java.Util.Date endDate) => this;
            public Builder SetDigests(params string[] digests) => this;
            public Builder SetEncryptionPaddings(params string[] paddings) => this;
            public KeyGenParameterSpec Build() => new KeyGenParameterSpec(alias);
        }
    }
}

namespace Android.App.Job
{
    /// <summary>
    /// Declares no OnStartJob or OnStopJob, which Android's JobService makes subclasses implement.
    /// </summary>
    public abstract class JobService : Android.App.Service { }
}

// The phone's position: the last fix is AndroidDevice.Latitude/Longitude.
namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        /// <summary>
        /// The provider is ignored and a fix always exists, where Android returns null when the
        /// provider has no last known location.
        /// </summary>
        public Location GetLastKnownLocation(string provider) => new Location { Latitude = Runtime.AndroidDevice.Latitude, Longitude = Runtime.AndroidDevice.Longitude };
    }
}
