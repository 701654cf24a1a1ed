using System;
using System.IO;
using System.Threading.Tasks;
using Akka.Actor;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views.InputMethods;
using Android.Widget;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using AccountSettings = Landatro.CSuite.SharedClient.AccountSettings;
using Path = System.IO.Path;
using Uri = Android.Net.Uri;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The Android side's shared helpers and state: dialogs whose answers come back through the
    /// static events, files and pictures, the network, and relays between the dashboard and its
    /// tabs. Handlers on the static events must be removed by their screens, or they stay alive.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Files above this size are not sent or shared: 10 MB.
        /// </summary>
        private const long MaxFileSize = 10 * 1024 * 1024;

        #region Events

        public static event Action YesButtonClicked;
        public static event Action NoButtonClicked;
        public static event OnEditYesButtonClicked EditYesButtonClicked;
        public static event OnEditNoButtonClicked EditNoButtonClicked;
        public static event OnImageRotateClicked ImageRotateClicked;
        public static event OnRMFileTabFolderClick RMFileTabFolderClicked;
        public static event OnTabClicked TabClick;
        public static event OnRMNewFolderClicked RMNewFolderClicked;
        public static event OnRMUploadClicked RMUploadClicked;
        public static event OnRMMoveClicked RMMoveClicked;
        public static event OnRMNewNoteClicked RMNewNoteClicked;

        #endregion

        #region State

        /// <summary>
        /// The application, set first thing at start.
        /// </summary>
        public static Context Context;
        public static MediaPlayer mediaPlayer;
        /// <summary>
        /// Cleared by screens that open a picker or the camera, so coming back from it does not ask
        /// for the passcode.
        /// </summary>
        public static bool AskPasscode;
        public static string Clipboard;
        public static string ChatUserName;
        public static bool IsAppInChatView;
        /// <summary>
        /// Environment.TickCount when the call was answered.
        /// </summary>
        public static int CallTime;
        public static string FileTrackId = string.Empty;
        public static bool IsFileTrackEventSent;

        public static string DeviceName => Build.Model;

        /// <summary>
        /// For file names, for example "20240131_235959".
        /// </summary>
        public static string GetDateFileFormat => DateTime.Now.ToString("yyyyMMdd_HHmmss");

        public static bool IsNetworkAvailable
        {
            get
            {
                var connectivityManager = (Android.Net.ConnectivityManager)Context.GetSystemService(Context.ConnectivityService);
                var activeNetwork = connectivityManager.ActiveNetworkInfo;
                return activeNetwork != null && activeNetwork.IsConnected;
            }
        }

        public static bool IsAudioPermissionEnabled => ContextCompat.CheckSelfPermission(Context, Manifest.Permission.RecordAudio) == Permission.Granted;

        #endregion

        #region Dialogs

        /// <summary>
        /// An information (isInfo) has one button, labelled positiveText or OK. Otherwise the
        /// user answers Yes or No, reported through YesButtonClicked and NoButtonClicked.
        /// </summary>
        public static void DisplayAlertDialog(Activity context, string message, bool isInfo, string positiveText, string title = "")
        {
            var builder = new AlertDialog.Builder(context);
            builder.SetMessage(message);
            if (!string.IsNullOrEmpty(title))
            {
                builder.SetTitle(title);
            }
            if (isInfo)
            {
                builder.SetPositiveButton(string.IsNullOrEmpty(positiveText) ? context.GetString(Resource.String.ok) : positiveText, (sender, e) => { });
            }
            else
            {
                builder.SetPositiveButton(context.GetString(Resource.String.yes), (sender, e) => YesButtonClicked?.Invoke());
                builder.SetNegativeButton(context.GetString(Resource.String.no), (sender, e) => NoButtonClicked?.Invoke());
            }
            builder.Create().Show();
        }

        /// <summary>
        /// Asks for one line of text, prefilled with defaultText. The text is reported through
        /// EditYesButtonClicked, a cancel through EditNoButtonClicked.
        /// </summary>
        public static void ShowEditAlertBox(Activity context, string title, string message, string hint, InputTypes inputType,
            string positiveText, string negativeText, bool cancelable, string defaultText, bool cursorAtEnd, bool showKeyboard)
        {
            var input = new EditText(context);
            input.Hint = hint;
            input.InputType = inputType;
            input.Text = defaultText;
            if (cursorAtEnd)
            {
                input.SetSelection(input.Text.Length);
            }
            var builder = new AlertDialog.Builder(context);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetView(input);
            builder.SetCancelable(cancelable);
            builder.SetPositiveButton(positiveText, (sender, e) => EditYesButtonClicked?.Invoke(input.Text));
            builder.SetNegativeButton(negativeText, (sender, e) => EditNoButtonClicked?.Invoke());
            builder.Create().Show();
            if (showKeyboard)
            {
                ShowSoftKeyboard(input);
            }
        }

        public static void ShowSoftKeyboard(EditText view)
        {
            var inputMethodManager = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
            view.RequestFocus();
            inputMethodManager.ShowSoftInput(view, 0);
        }

        public static int ConvertPixelsToDp(int pixels, Activity activity)
        {
            return (int)(pixels / activity.Resources.DisplayMetrics.Density);
        }

        #endregion

        #region Files and pictures

        /// <summary>
        /// The file a picker's Uri stands for, or null when the provider does not tell it.
        /// </summary>
        public static string GetRealPath(Activity context, Uri uri)
        {
            var cursor = context.ManagedQuery(uri, new[] { "_data" }, null, null, null);
            if (cursor == null || !cursor.MoveToFirst())
            {
                return null;
            }
            int index = cursor.GetColumnIndex("_data");
            return index < 0 ? null : cursor.GetString(index);
        }

        public static string GetMimeType(Context context, Uri uri)
        {
            return context.ContentResolver.GetType(uri);
        }

        /// <summary>
        /// True when the file is too large to send (over 10 MB). A missing file throws
        /// FileNotFoundException.
        /// </summary>
        public static bool FileSizeCal(string filePath)
        {
            return new System.IO.FileInfo(filePath).Length > MaxFileSize;
        }

        public static Task<byte[]> GetByteArrayFromImage(string filePath)
        {
            return File.ReadAllBytesAsync(filePath);
        }

        /// <summary>
        /// The picture shrunk to fit in width x height, keeping its proportions; smaller pictures
        /// are returned as they are. Null when the file is not a picture.
        /// </summary>
        public static Bitmap GetScaledBitmapImage(string filePath, int width, int height)
        {
            var bitmap = BitmapFactory.DecodeFile(filePath);
            if (bitmap == null)
            {
                return null;
            }
            float scale = Math.Min((float)width / bitmap.Width, (float)height / bitmap.Height);
            if (scale >= 1)
            {
                return bitmap;
            }
            return Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true);
        }

        public static Bitmap GetResizedBitmap(Bitmap bitmap, int newWidth, int newHeight)
        {
            return Bitmap.CreateScaledBitmap(bitmap, newWidth, newHeight, true);
        }

        public static Resolution GetImageResolution(string filePath)
        {
            var bitmap = BitmapFactory.DecodeFile(filePath);
            return new Resolution { Width = bitmap.Width, Height = bitmap.Height };
        }

        public static void SaveBitmapToFile(Bitmap bitmap, string filePath)
        {
            using (var stream = new FileStream(filePath, FileMode.Create))
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            }
        }

        /// <summary>
        /// Turns a camera picture upright as its EXIF orientation says.
        /// </summary>
        public static Bitmap SetCameraImageOrientation(Bitmap bitmap, string filePath)
        {
            var orientation = new ExifInterface(filePath).GetAttributeInt(ExifInterface.TagOrientation, (int)Android.Media.Orientation.Normal);
            int degrees = orientation == (int)Android.Media.Orientation.Rotate90 ? 90
                : orientation == (int)Android.Media.Orientation.Rotate180 ? 180
                : orientation == (int)Android.Media.Orientation.Rotate270 ? 270 : 0;
            if (degrees == 0)
            {
                return bitmap;
            }
            var matrix = new Matrix();
            matrix.PostRotate(degrees);
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }

        /// <summary>
        /// Where the camera writes a picture: the account's temporary files, as a .jpg.
        /// </summary>
        public static Java.IO.File GetPhotoFileUri(string fileName)
        {
            return new Java.IO.File(Path.Combine(new AccountSettings(ActorSystemRefs.ActiveAccount).TempFilesBasePath, fileName + ".jpg"));
        }

        public static Java.IO.File GetVideoFileUri(string fileName)
        {
            return new Java.IO.File(Path.Combine(new AccountSettings(ActorSystemRefs.ActiveAccount).TempFilesBasePath, fileName + ".mp4"));
        }

        /// <summary>
        /// Deletes the file, or the folder with everything in it.
        /// </summary>
        public static void DeleteLocalDirectory(string path, bool isFile)
        {
            if (isFile)
            {
                File.Delete(path);
            }
            else if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// A contact's picture as the profile download stored it (its user id, .jpg), or null.
        /// An empty accountId means the active account.
        /// </summary>
        public static Bitmap GetProfileThumbnail(string userId, string accountId = "")
        {
            var basePath = new AccountSettings(string.IsNullOrEmpty(accountId) ? ActorSystemRefs.ActiveAccount : accountId).ProfileThumbNailBasePath;
            if (string.IsNullOrEmpty(basePath) || !File.Exists(Path.Combine(basePath, userId + ".jpg")))
            {
                return null;
            }
            return BitmapFactory.DecodeFile(Path.Combine(basePath, userId + ".jpg"));
        }

        /// <summary>
        /// The path of the seed picture, in the folder the shares and their hashes are kept in
        /// (the one EncryptionService is opened on at start).
        /// </summary>
        public static string CreateSharesDirectory(string fileName)
        {
            var sharesFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            Directory.CreateDirectory(sharesFolder);
            return Path.Combine(sharesFolder, fileName);
        }

        /// <summary>
        /// The native cipher library was told here where to keep its hash files; the C#
        /// EncryptionService is given that folder when it is created, so nothing is left to do.
        /// </summary>
        public static void set_hash_filepath(string folderPath)
        {
        }

        /// <summary>
        /// Copies the files packed with the app into its personal folder, once.
        /// </summary>
        public static void CopyAssetsFromPackage()
        {
            var personalFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            foreach (var asset in Context.Assets.List(string.Empty))
            {
                var destination = Path.Combine(personalFolder, asset);
                if (!File.Exists(destination))
                {
                    using (var source = Context.Assets.Open(asset))
                    using (var target = File.Create(destination))
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }

        /// <summary>
        /// Milliseconds as minutes and seconds, for example 83000 gives "01:23".
        /// </summary>
        public static string GetTimeFromDuration(int duration)
        {
            var time = TimeSpan.FromMilliseconds(duration);
            return ((int)time.TotalMinutes).ToString("00") + ":" + time.Seconds.ToString("00");
        }

        /// <summary>
        /// The data of a file track event, as SendFileTrackInfoCommand takes it: whether it can be
        /// sent now (the network is up), the track id and the transaction.
        /// </summary>
        public static string[] GetFileTrackInfo(string fileTrackId, TransactionType type)
        {
            // Open and Close have second names (FileOpened, FileClosed) that ToString may give;
            // the track item reads "Open" and "Close".
            return new[] { IsNetworkAvailable.ToString(), fileTrackId, type == TransactionType.Open ? "Open" : type == TransactionType.Close ? "Close" : type.ToString() };
        }

        #endregion

        #region App, service and calls

        public static bool IsMyServiceRunning(Context context)
        {
            return LandatroBackgroundService.IsReady;
        }

        /// <summary>
        /// Tells the server the active account's state, for example that it is switching account.
        /// Nothing is sent before the account actors exist.
        /// </summary>
        public static void SendAppState(ClientEventType appState, bool isOnline)
        {
            ActorSystemRefs.AccountManager?.Tell(new SendAppStateMessage(appState, ActorSystemRefs.ActiveAccount, isOnline));
        }

        public static void StopRingTone()
        {
            if (mediaPlayer != null)
            {
                if (mediaPlayer.IsPlaying)
                {
                    mediaPlayer.Stop();
                }
                mediaPlayer.Release();
                mediaPlayer = null;
            }
        }

        #endregion

        #region Relays between the dashboard and its tabs

        public static void TabClicked()
        {
            TabClick?.Invoke();
        }

        public static void RMNewFolderClick()
        {
            RMNewFolderClicked?.Invoke();
        }

        public static void RMUploadClick()
        {
            RMUploadClicked?.Invoke();
        }

        public static void RMMoveClick()
        {
            RMMoveClicked?.Invoke();
        }

        public static void RMNewNoteClick()
        {
            RMNewNoteClicked?.Invoke();
        }

        /// <summary>
        /// Raised by the Files tab when a folder opens, so the dashboard fits its menu to it.
        /// </summary>
        public static void RMFileTabFolderClick(FileItemType type)
        {
            RMFileTabFolderClicked?.Invoke(type);
        }

        /// <summary>
        /// Raised by the full view of a picture with the turned picture.
        /// </summary>
        public static void ImageRotateClick(Bitmap bitmap)
        {
            ImageRotateClicked?.Invoke(bitmap);
        }

        #endregion
    }
}
