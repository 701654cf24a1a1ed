/*
 * Shows a single button that starts the signature flow through SignatureViewModel's
 * SignatureViewCommand. The screen is portrait-only, and its ConfigurationChanges setting means
 * size and orientation changes are handled by the running activity instead of recreating it.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;
using SupportToolbar = Android.Support.V7.Widget.Toolbar;
using Android.Content.PM;
using Landatro.CSuite.SharedClient.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Android.Views;
using Landatro.CSuite.SharedClient.ViewModels;
namespace Landatro.CSuite.Droid
{

    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, Theme = "@style/RegLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TakeSignatureActivity : BaseActivity
    {
        SignatureViewModel viewModel;
        View layout;
        string action;
        LinearLayout mainlayout;
        Button btnsignature;

        protected override int LayoutResource => Resource.Layout.take_signature_layout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // FLAG_SECURE keeps this screen out of screenshots and recent-apps thumbnails.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new SignatureViewModel();
            var toolbar = FindViewById<SupportToolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            var titleName = FindViewById<TextView>(Resource.Id.tv__titleName);
            titleName.Text = Resources.GetString(Resource.String.CameraTitle);
            // layout and mainlayout are both looked up from the same signaturelayout id.
            layout = FindViewById<View>(Resource.Id.signaturelayout);
            btnsignature = FindViewById<Button>(Resource.Id.signaturebtn);
            mainlayout = FindViewById<LinearLayout>(Resource.Id.signaturelayout);
            btnsignature.SetBackgroundResource(Resource.Drawable.cancel_btn_bg);
            mainlayout.SetBackgroundResource(Resource.Drawable.common_layout_background_new);
            btnsignature.SetBackgroundResource(Resource.Drawable.orange_bg_info_btn);
            btnsignature.SetTextColor(Android.Graphics.Color.White);
            // Each tap runs the command with a null parameter; the activity itself does nothing
            // else on a tap.
            btnsignature.Click += Btnsignature_Click;
        }

        private void Btnsignature_Click(object sender, EventArgs e)
        {
            viewModel.SignatureViewCommand.Execute(null);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }
    }
}
