/*
 * Shows one button that opens an alert, and the alert's answer starts a chain of runtime
 * permission checks that ends in either the custom camera or the signature screen. Yes asks for
 * the camera permission, then for storage and audio tagged StorageForCamera, and finally runs
 * CustomCamCommand. No asks for storage and audio tagged StorageForSignature and runs
 * TakeSignatureCommand. AppPermissions reports each granted step through PermissionGranted with
 * the tag it was given, while OnRequestPermissionsResult handles denials and asks again. The Util
 * and AppPermissions events are static, so the activity subscribes in OnCreate and unsubscribes in
 * OnDestroy.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels;
using SupportToolbar = Android.Support.V7.Widget.Toolbar;
using Android.Content.PM;
using Landatro.CSuite.SharedClient.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Android.Graphics;
using Android.Views;
using Android.Hardware;

namespace Landatro.CSuite.Droid
{
    [Activity(Theme = "@style/RegLandatroTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class TakePhotoActivity : BaseActivity
    {

        Button btntakePhoto;
        /// <summary>
        /// Intent extra key; viewFrom falls back to "default" when the extra is absent.
        /// </summary>
        public const string navigationFrom = "Navigation From";
        TakePhotoViewModel viewModel;
        public string viewFrom;
        static MessageDialog messageDialog;
        View layout;

        protected override int LayoutResource => Resource.Layout.take_photo_layout;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // FLAG_SECURE keeps this screen out of screenshots and recent-apps thumbnails.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            layout = FindViewById<LinearLayout>(Resource.Id.layout);
            var toolbar = FindViewById<SupportToolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            viewModel = new TakePhotoViewModel();

            var titleName = FindViewById<TextView>(Resource.Id.tv__titleName);
            titleName.Text = Resources.GetString(Resource.String.CameraTitle);
            viewFrom = Intent.GetStringExtra(navigationFrom) ?? "default";

            btntakePhoto = FindViewById<Button>(Resource.Id.takePhotoBtn);
            var linearLayout2 = FindViewById<LinearLayout>(Resource.Id.layout);
            linearLayout2.SetBackgroundResource(Resource.Drawable.common_layout_background_new);
            btntakePhoto.SetBackgroundResource(Resource.Drawable.orange_bg_info_btn);
            btntakePhoto.SetTextColor(Android.Graphics.Color.White);

            btntakePhoto.Click += BtntakePhoto_Click;

            // AppPermissions is given this activity for its checks and dialogs. Removing each
            // handler before adding it keeps a re-created activity from subscribing twice.
            AppPermissions.Activity = this;
            AppPermissions.PermissionGranted -= AppPermissions_PermissionGranted;
            AppPermissions.PermissionGranted += AppPermissions_PermissionGranted;

            // Util's alert raises these static events, and the answer chooses the camera path or
            // the signature path.
            Util.YesButtonClicked -= YesButtonClicked;
            Util.YesButtonClicked += YesButtonClicked;
            Util.NoButtonClicked -= NoButtonClicked;
            Util.NoButtonClicked += NoButtonClicked;
            messageDialog = new MessageDialog();
        }
        private void AppPermissions_PermissionGranted(string permission, int vaporTime = 0)
        {
            // The tag routes the chain: "Camera" leads on to the storage and audio check, and each
            // storage tag starts its matching command. The audio flag is set only when
            // RECORD_AUDIO is already granted; a missing audio permission does not stop the
            // command.
            if (permission.Equals("Camera"))
            {
                AppPermissions.CheckStorageAndAudioPermissions(layout, "StorageForCamera");
            }
            else if (permission.Equals("StorageForCamera"))
            {
                if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) == (int)Android.Content.PM.Permission.Granted)
                {
                    SharedUtils.IsAudioPermissionEnabled = true;
                }
                viewModel.CustomCamCommand.Execute(null);
            }
            else if (permission.Equals("StorageForSignature"))
            {

                if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) == (int)Android.Content.PM.Permission.Granted)
                {
                    SharedUtils.IsAudioPermissionEnabled = true;
                }
                viewModel.TakeSignatureCommand.Execute(null);
            }
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            // An empty result array, as when the request is cancelled, is ignored.
            if (grantResults.Length == 0) return;
            // Request codes 0, 1 and 6 are handled (camera, storage and audio, and telephone,
            // going by their messages); any other code is ignored.
            switch (requestCode)
            {
                case 0:
                    {
                        if (grantResults[0] == Permission.Granted)
                        {
                            AppPermissions.CheckStorageAndAudioPermissions(layout, "StorageForCamera");
                        }
                        else if (grantResults[0] == Permission.Denied)
                        {
                            // When Android will no longer show its own prompt, a dialog sends the
                            // user to settings; otherwise the permission is requested again.
                            if (!Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]))
                            {
                                AppPermissions.ShowPermissionInfoDialog("To capture photos and videos, allow essential access to your camera.Please open settings, go to permissions and allow the camera permission.", "Camera");
                            }
                            else
                            {
                                AppPermissions.CheckCameraPermission(layout, "Camera");
                            }

                        }
                    }
                    break;
                case 1:
                    {
                        // Only the first and third results are read. A denied first result is
                        // handled as storage. Otherwise the third result, treated as the
                        // microphone, either leads to asking again or, when granted, moves on to
                        // the call-phone check.
                        if (grantResults[0] == Permission.Denied)
                        {
                            if (!Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]))
                            {
                                AppPermissions.ShowPermissionInfoDialog("Storage permissions are needed to save and access the existed files to share, allow essential access to your storage.", "Storage");
                            }
                            else
                            {
                                AppPermissions.CheckStorageAndAudioPermissions(layout, "StorageForCamera");
                            }

                        }
                        else if (grantResults[2] == Permission.Denied)
                        {
                            if (!Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[2]))
                            {
                                AppPermissions.ShowPermissionInfoDialog("Microphone permission is mandatory to use VOIP calls. allow essential access to your microphone.", "MicroPhone");
                            }
                            else
                            {
                                AppPermissions.CheckAudioPermission(layout, "MicroPhone");
                            }
                        }

                        else if (grantResults[2] == Permission.Granted)
                        {
                            AppPermissions.CheckCallPhonePermission(layout, "CallPhone");
                        }



                    }
                    break;
                // Telephone denials follow the same rule: a settings dialog when the prompt is no
                // longer shown, otherwise another request.
                case 6: if (grantResults[0] == Permission.Denied)
                    {
                        if (!Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]))
                        {
                            AppPermissions.ShowPermissionInfoDialog("Telephone permission is required to handle GSM call during VOIP call. Allow essential access to your Telephone permission.Please open settings, go to permissions and allow the Telephone permission.", "Telephone");
                        }
                        else
                        {
                            AppPermissions.CheckCallPhonePermission(layout, "Telephone");
                        }

                    }
                    break;
            }
        }

        private void BtntakePhoto_Click(object sender, EventArgs e)
        {
            // Shows the info_message text; the dialog's Yes and No answers arrive through the
            // handlers below.
            string message = this.Resources.GetString(Resource.String.info_message);
            Util.DisplayAlertDialog(this, message, false, "", "");
        }

        protected override void OnResume()
        {
            base.OnResume();
            viewModel?.OnAppearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        void YesButtonClicked()
        {
            AppPermissions.CheckCameraPermission(layout, "Camera");
        }
        void NoButtonClicked()
        {
            AppPermissions.CheckStorageAndAudioPermissions(layout, "StorageForSignature");
        }

        protected override void OnDestroy()
        {
            // Unsubscribing from the static events lets this activity be garbage-collected and
            // stops a destroyed screen from reacting to later dialogs or permission results.
            Util.YesButtonClicked -= YesButtonClicked;
            Util.NoButtonClicked -= NoButtonClicked;
            AppPermissions.PermissionGranted -= AppPermissions_PermissionGranted;
            base.OnDestroy();
        }
    }
}
