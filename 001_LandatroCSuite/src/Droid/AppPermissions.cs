/*
 * Checks Android runtime permissions for the camera, contacts, phone calls, location, storage and
 * microphone, and asks for any that are missing. Every Check method first tests the current grant.
 * If the permission is already held, it raises the static PermissionGranted event with the
 * caller's action and vaporTime. Otherwise it calls a private Request method. That method either
 * shows an indefinite Snackbar rationale whose OK button sends the request, or sends the request
 * at once. All calls go through the shared static Activity, so it must be assigned before any
 * Check, Request or TAG access.
 */
using System;
using System.IO;
using Android;
using Android.App;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Content.PM;
using Android.Provider;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.Database;

namespace Landatro.CSuite.Droid
{
    public class AppPermissions
    {
        /// <summary>
        /// Request codes are handed to ActivityCompat.RequestPermissions, and Android passes the
        /// same code back to the activity's permission-result callback, so each group of
        /// permissions needs its own number.
        /// </summary>
        public static readonly int REQUEST_CAMERA = 0;
        public static readonly int REQUEST_MULTIPLE = 1;
        public static readonly int REQUEST_STORAGE = 2;
        public static readonly int REQUEST_AUDIO = 3;
        /// <summary>
        /// The value 8 keeps recording distinct from playback audio (3) and from the settings code
        /// 7, so the result handler can tell the two microphone requests apart.
        /// </summary>
        public static readonly int REQUEST_RECORD_AUDIO = 8;
        public static readonly int REQUEST_CONTACTS = 4;
        public static readonly int REQUEST_LOCATION = 5;
        public static readonly int REQUEST_CALL_PHONE = 6;
        /// <summary>
        /// Storage write, storage read and microphone are requested together under REQUEST_MULTIPLE
        /// by RequestStorageAndAudioPermissions, whichever rationale is shown.
        /// </summary>
        static string[] PERMISSIONS_MULTIPLE = { Manifest.Permission.WriteExternalStorage, Manifest.Permission.ReadExternalStorage, Manifest.Permission.RecordAudio };
        static string[] PERMISSIONS_STORAGE = { Manifest.Permission.WriteExternalStorage, Manifest.Permission.ReadExternalStorage };
        static string[] PERMISSIONS_CONTACTS = { Manifest.Permission.ReadContacts, Manifest.Permission.WriteContacts };
        static string[] PERMISSIONS_LOCATION = { Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation };
        /// <summary>
        /// Passed to StartActivityForResult when the user opens the app's system settings page from
        /// ShowPermissionInfoDialog.
        /// </summary>
        private const int REQUEST_PERMISSION_SETTING = 7;
        /// <summary>
        /// Shared by every static member; a null value makes TAG and every permission call throw a
        /// NullReferenceException.
        /// </summary>
        private static Activity _activity;

        public static Activity Activity
        {
            get { return AppPermissions._activity; }
            set { AppPermissions._activity = value; }
        }

        /// <summary>
        /// Read from the activity's resources on each access, so even the log calls depend on
        /// Activity being set.
        /// </summary>
        public static string TAG { get { return Activity.Resources.GetString(Resource.String.TAG); } }

        /// <summary>
        /// Within this class the event is raised only when the permission was already granted at
        /// check time; a request that the user then approves does not raise it here.
        /// </summary>
        public static event OnPermissionsGranted PermissionGranted;


        /// <summary>
        /// A missing camera grant leads to a request and nothing more; if the grant is present,
        /// listeners receive action and vaporTime unchanged.
        /// </summary>
        public static void CheckCameraPermission(View layout, string action, int vaporTime = 0)
        {
            Log.Info(TAG, "Show camera button pressed. Checking permission.");
            // Check state of the permission and act accordingly.
            if (ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.Camera) != (int)Permission.Granted)
            {
                RequestCameraPermission(layout);
            }
            else
            {
                Log.Info(TAG, "CAMERA permission has already been granted. Displaying camera preview.");
                if (PermissionGranted != null)
                    PermissionGranted(action, vaporTime);
            }
        }

        private static void RequestCameraPermission(View layout)
        {
            Log.Info(TAG, "CAMERA permission has NOT been granted. Requesting permission.");
            // Android reports true here after the user has denied the permission before without
            // blocking further prompts, which is when an explanation is shown first.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.Camera))
            {
                Log.Info(TAG, "Displaying camera permission rationale to provide additional context.");
                // LengthIndefinite keeps the rationale on screen until the user acts, so the
                // request is not sent until OK is tapped.
                var snack = Snackbar.Make(layout, Resource.String.permission_camera_rationale,
                        Snackbar.LengthIndefinite);
                snack.SetActionTextColor(Resource.Color.a_nice_red);
                var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                view.SetTextColor(Android.Graphics.Color.White);
                var snackView = snack.View;
                snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                // The system permission dialog opens only from this OK handler; dismissing the
                // Snackbar in any other way sends no request.
                snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, new[] { Manifest.Permission.Camera }, REQUEST_CAMERA); })
                        .Show();
            }
            else
            {
                // No rationale is needed, either on a first request or after a permanent denial,
                // so the system dialog is asked for directly.
                ActivityCompat.RequestPermissions(Activity, new[] { Android.Manifest.Permission.Camera }, REQUEST_CAMERA);
            }

        }

        /// <summary>
        /// HasPermissions needs both read and write contacts, so lacking either one leads to a
        /// request for the whole pair.
        /// </summary>
        public static void CheckContactsPermission(View layout, string action, int vaporTime = 0)
        {

            Log.Info(TAG, "Checking permission.");
            // Check state of the permission and act accordingly.
            if (!HasPermissions(PERMISSIONS_CONTACTS))
            {
                RequestContactsPermission(layout);
            }
            else
            {
                Log.Info(TAG, "CONTACTS permission has already been granted.");
                if (PermissionGranted != null)
                    PermissionGranted(action, vaporTime);

            }

        }

        private static void RequestContactsPermission(View layout)
        {
            Log.Info(TAG, "Contacts permission has NOT been granted. Requesting permission.");
            // The rationale is shown if either contacts permission qualifies for one; the OK
            // button then requests both under REQUEST_CONTACTS.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.ReadContacts) || ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.WriteContacts))
            {
                Log.Info(TAG, "Displaying camera permission rationale to provide additional context.");

                var snack = Snackbar.Make(layout, Resource.String.permission_contacts_rationale,
                        Snackbar.LengthIndefinite);
                snack.SetActionTextColor(Resource.Color.a_nice_red);
                var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                view.SetTextColor(Android.Graphics.Color.White);
                var snackView = snack.View;
                snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, PERMISSIONS_CONTACTS, REQUEST_CONTACTS); })
                        .Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(Activity, PERMISSIONS_CONTACTS, REQUEST_CONTACTS);
            }

        }


        /// <summary>
        /// Listeners always receive 0 as vaporTime from this check, because the method takes no
        /// vaporTime parameter.
        /// </summary>
        public static void CheckCallPhonePermission(View layout, string action)
        {
            Log.Info(TAG, "Checking permission.");
            // Check state of the permission and act accordingly.
            if (ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.CallPhone) != (int)Permission.Granted)
            {
                RequestCallPhonePermission(layout);
            }
            else
            {
                Log.Info(TAG, "Call Phone permission has already been granted.");
                if (PermissionGranted != null)
                    PermissionGranted(action, 0);

            }
        }

        private static void RequestCallPhonePermission(View layout)
        {
            Log.Info(TAG, "Call Phone permission has NOT been granted. Requesting permission.");
            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.CallPhone))
            {
                Log.Info(TAG, "Displaying Call Phone permission rationale to provide additional context.");
                var snack = Snackbar.Make(layout, Resource.String.permission_callphone_rationale,
                        Snackbar.LengthIndefinite);
                snack.SetActionTextColor(Resource.Color.a_nice_red);
                var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                view.SetTextColor(Android.Graphics.Color.White);
                var snackView = snack.View;
                snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, new[] { Android.Manifest.Permission.CallPhone }, REQUEST_CALL_PHONE); })
                        .Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(Activity, new[] { Android.Manifest.Permission.CallPhone }, REQUEST_CALL_PHONE);
            }

        }



        /// <summary>
        /// Coarse and fine location are treated as one group, so the event fires only when both are
        /// granted.
        /// </summary>
        public static void CheckLocationPermission(View layout, string action, int vaporTime = 0)
        {
            Log.Info(TAG, "Checking permission.");
            // Check state of the permission and act accordingly.
            if (!HasPermissions(PERMISSIONS_LOCATION))
            {
                RequestLocationPermission(layout);
            }
            else
            {
                Log.Info(TAG, "Location permission has already been granted.");
                if (PermissionGranted != null)
                    PermissionGranted(action, vaporTime);

            }
        }

        private static void RequestLocationPermission(View layout)
        {
            Log.Info(TAG, "Lcoation permission has NOT been granted. Requesting permission.");
            // The order of the two rationale checks does not matter, because either one being true
            // leads to the same Snackbar and the same two-permission request.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.AccessFineLocation) || ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.AccessCoarseLocation))
            {
                Log.Info(TAG, "Displaying Location permission rationale to provide additional context.");

                var snack = Snackbar.Make(layout, Resource.String.permission_location_rationale,
                        Snackbar.LengthIndefinite);
                snack.SetActionTextColor(Resource.Color.a_nice_red);
                var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                view.SetTextColor(Android.Graphics.Color.White);
                var snackView = snack.View;
                snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, PERMISSIONS_LOCATION, REQUEST_LOCATION); })
                        .Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(Activity, PERMISSIONS_LOCATION, REQUEST_LOCATION);
            }

        }

        /// <summary>
        /// Both external storage permissions must be held before listeners are told the action may
        /// proceed.
        /// </summary>
        public static void CheckStoragePermission(View layout, string action, int vaporTime = 0)
        {
            Log.Info(TAG, "Checking permission.");
            // Check state of the permission and act accordingly.
            if (!HasPermissions(PERMISSIONS_STORAGE))
            {
                RequestStoragePermission(layout);
            }
            else
            {
                Log.Info(TAG, "STORAGE permission has already been granted.");
                if (PermissionGranted != null)
                    PermissionGranted(action, vaporTime);

            }
        }

        /// <summary>
        /// Requests storage permission. If user denied permission more than once before, shows permission rationale.
        /// </summary>
        private static void RequestStoragePermission(View layout)
        {
            Log.Info(TAG, "Storage permission has NOT been granted. Requesting permission.");

            // A rationale for either the write or the read permission is enough to show the
            // storage explanation before requesting both.
            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.WriteExternalStorage) || ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.ReadExternalStorage))
            {
                Log.Info(TAG, "storage permission rationale to provide additional context.");
                var snack = Snackbar.Make(layout, Resource.String.permission_storage_rationale, Snackbar.LengthIndefinite);
                snack.SetActionTextColor(Resource.Color.a_nice_red);
                var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                view.SetTextColor(Android.Graphics.Color.White);
                var snackView = snack.View;
                snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, PERMISSIONS_STORAGE, REQUEST_STORAGE); })
                        .Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(Activity, PERMISSIONS_STORAGE, REQUEST_STORAGE);
            }

        }

        /// <summary>
        /// Requests audio permission. If user denied permission more than once before, shows permission rationale.
        /// </summary>
        private static void RequestAudioPermission(View layout, string action)
        {
            // action must not be null, because Equals is called on it and would throw.
            Log.Info(TAG, "Audio permission has NOT been granted. Requesting permission.");
            // The code is chosen from the action: "RecordAudio" gives 8, and any other action
            // gives 3. The OK delegate captures requestCode, so the deferred request uses the same
            // value.
            int requestCode = -1;
            if (action.Equals("RecordAudio"))
                requestCode = REQUEST_RECORD_AUDIO;
            else
                requestCode = REQUEST_AUDIO;

            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.RecordAudio))
            {
                Log.Info(TAG, "Displaying audio permission rationale to provide additional context.");
                Snackbar snack;
                // The rationale text follows the same split as the request code, so recording and
                // playback are explained separately.
                if (action.Equals("RecordAudio"))
                    snack = Snackbar.Make(layout, Resource.String.permission_recordaudio_rationale,
                        Snackbar.LengthIndefinite);
                else
                    snack = Snackbar.Make(layout, Resource.String.permission_audio_rationale,
                        Snackbar.LengthIndefinite);

                snack.SetActionTextColor(Resource.Color.a_nice_red);
                var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                view.SetTextColor(Android.Graphics.Color.White);
                var snackView = snack.View;
                snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, new[] { Manifest.Permission.RecordAudio }, requestCode); })
                        .Show();
            }
            else
            {
                ActivityCompat.RequestPermissions(Activity, new[] { Manifest.Permission.RecordAudio }, requestCode);
            }

        }

        /// <summary>
        /// One RecordAudio permission covers both audio flows; action is passed on to decide the
        /// request code and rationale text.
        /// </summary>
        public static void CheckAudioPermission(View layout, string action)
        {
            Log.Info(TAG, "Checking Audio permission.");
            // Check state of the permission and act accordingly.
            if (ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.RecordAudio) != (int)Permission.Granted)
            {
                RequestAudioPermission(layout, action);
            }
            else
            {
                Log.Info(TAG, "Audio permission has already been granted.");
                if (PermissionGranted != null)
                    PermissionGranted(action, 0);

            }

        }

        /// <summary>
        /// Only the two storage permissions are tested here; RecordAudio is requested together with
        /// them when storage is missing, but it is not checked before the event is raised.
        /// </summary>
        public static void CheckStorageAndAudioPermissions(View layout, string action)
        {
            Log.Info(TAG, "Storage button pressed. Checking permissions.");
            // Check state of the permission and act accordingly.
            if (ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.WriteExternalStorage) != (int)Permission.Granted || ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.ReadExternalStorage) != (int)Permission.Granted)
            {
                Log.Info(TAG, "Storage permissions has NOT been granted. Requesting permissions.");
                RequestStorageAndAudioPermissions(layout);
            }
            else
            {
                // The outer else is reached only when both storage permissions are granted, so
                // this condition holds there; either inner branch raises PermissionGranted with
                // vaporTime 0.
                if (ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.WriteExternalStorage) == (int)Permission.Granted
                    || ContextCompat.CheckSelfPermission(Activity, Manifest.Permission.ReadExternalStorage) == (int)Permission.Granted)
                {
                    if (PermissionGranted != null)
                        PermissionGranted(action, 0);
                }
                else
                {
                    Log.Info(TAG, "Storage permissions have already been granted.");
                    if (PermissionGranted != null)
                        PermissionGranted(action, 0);
                }

            }
        }

        /// <summary>
        /// The storage rationale is tried first, then the audio rationale, and only then a direct
        /// request; every path requests the full PERMISSIONS_MULTIPLE set under REQUEST_MULTIPLE.
        /// </summary>
        private static void RequestStorageAndAudioPermissions(View layout)
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.WriteExternalStorage) || ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.ReadExternalStorage))
            {
                Log.Info(TAG, "Displaying Storage permission rationale to provide additional context.");
                var snack = Snackbar.Make(layout, Resource.String.permission_storage_rationale,
                        Snackbar.LengthIndefinite);
                snack.SetActionTextColor(Resource.Color.a_nice_red);
                var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                view.SetTextColor(Android.Graphics.Color.White);
                var snackView = snack.View;
                snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, PERMISSIONS_MULTIPLE, REQUEST_MULTIPLE); })
                        .Show();
            }
            else
            {
                // Reached when storage needs no explanation, so the microphone may still need one
                // before the combined request.
                if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Manifest.Permission.RecordAudio))
                {
                    Log.Info(TAG, "Displaying Storage permission rationale to provide additional context.");
                    var snack = Snackbar.Make(layout, Resource.String.permission_audio_rationale,
                            Snackbar.LengthIndefinite);
                    snack.SetActionTextColor(Resource.Color.a_nice_red);
                    var view = snack.View.FindViewById<Android.Widget.TextView>(Resource.Id.snackbar_text);
                    view.SetTextColor(Android.Graphics.Color.White);
                    var snackView = snack.View;
                    snackView.SetBackgroundColor(Android.Graphics.Color.Gray);
                    snack.SetAction(Resource.String.ok, delegate (View obj) { ActivityCompat.RequestPermissions(Activity, PERMISSIONS_MULTIPLE, REQUEST_MULTIPLE); })
                            .Show();
                }
                else
                {
                    ActivityCompat.RequestPermissions(Activity, PERMISSIONS_MULTIPLE, REQUEST_MULTIPLE);
                }

            }

        }

        /// <summary>
        /// Stops at the first permission that is not granted and returns false. An empty array
        /// returns true, because there is nothing to fail.
        /// </summary>
        public static bool HasPermissions(string[] permissions)
        {
            foreach (string permission in permissions)
            {
                if (ContextCompat.CheckSelfPermission(Activity, permission) != (int)Permission.Granted)
                {
                    return false;
                }

            }
            return true;
        }




        /// <summary>
        /// Offers a way to the app's own system settings page, where permissions can still be
        /// changed after the in-app prompt has been blocked.
        /// </summary>
        public static void ShowPermissionInfoDialog(string message, string action)
        {

            // Uses the app's NoActionBar theme so the dialog matches the activity's styling.
            Android.App.AlertDialog.Builder dialog = new AlertDialog.Builder(Activity, Resource.Style.AppTheme_NoActionBar);
            dialog.SetMessage(message);
            dialog.SetPositiveButton("Settings", (sender, ex) =>
            {
                // ActionApplicationDetailsSettings with a "package:" URI built from this app's
                // package name opens the details page for this app, not the general settings
                // screen.
                Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                Android.Net.Uri uri = Android.Net.Uri.FromParts("package", Activity.PackageName, null);
                intent.SetData(uri);
                Activity.StartActivityForResult(intent, REQUEST_PERMISSION_SETTING);
            });
            // The negative button only closes the dialog; nothing is requested or recorded.
            dialog.SetNegativeButton("NoT Now", (sender, ex) =>
            {
            });
            // Back presses and outside taps cannot dismiss the dialog, so the user must choose one
            // of the two buttons.
            dialog.SetCancelable(false);
            var alert = dialog.Create();
            alert.Show();
            //Returns the application's current display metrics.
            DisplayMetrics displaymetrics = Activity.Resources.DisplayMetrics;
            var displayWidth = displaymetrics.WidthPixels;
            // Widens the shown dialog to the full screen width while keeping its height to its
            // content.
            alert.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        }

        /// <summary>
        /// Takes the grant results Android passes to the permission-result callback. An empty array
        /// returns false, so a cancelled request is not counted as granted.
        /// </summary>
        public static bool VerifyPermissions(Android.Content.PM.Permission[] grantResults)
        {
            if (grantResults.Length < 1)
            {
                return false;
            }

            // Verify that each required permission has been granted, otherwise return false.
            foreach (Android.Content.PM.Permission result in grantResults)
            {
                // A single denied entry makes the whole request count as failed, for example
                // [Granted, Denied] returns false.
                if (result != (int)Android.Content.PM.Permission.Granted)
                {
                    return false;
                }
            }
            return true;
        }



        protected void OnRequestPermissionsResult(int requestCode, string[] permissions, int[] grantResults)
        {
        }
    }
}
