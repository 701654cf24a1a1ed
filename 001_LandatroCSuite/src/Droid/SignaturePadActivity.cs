/*
 * Collects a handwritten signature, saves it as a PNG and hands the file path to
 * SignaturePadViewModel's SaveSignatureCommand. OnCreate sets up the toolbar, the layout of the
 * pad's background image and the save button colours. The save handler shows a message for a blank
 * pad; otherwise it scales the drawing and writes it to SharesPic.png in the folder
 * Util.CreateSharesDirectory returns. Errors during capture or saving are logged and shown as a
 * try-again toast and are not thrown on.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels.Registration;
using Landatro.CSuite.SharedClient;
using Android.Content;
using Landatro.CSuite.SharedClient.ViewModels;
using Android.Graphics;
using System.IO;
using Android.Graphics.Drawables;
using Android.Database;
using Android.Content.Res;
using Android.Support.V4.Content;
using Android.Net;
using Android.Provider;
using System.Drawing;
using Bitmap = Android.Graphics.Bitmap;

namespace Landatro.CSuite.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait,Theme = "@style/RegLandatroTheme")]
    public class SignaturePadActivity :BaseActivity
    {
        SignaturePadViewModel viewModel;
        SignaturePadView signaturepad;
        public const string navigationFrom = "Navigation From";
        public string viewFrom;
        Button buttonSave;
        protected override int LayoutResource => Resource.Layout.SignaturePad_Layout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The secure window flag keeps the drawn signature out of screenshots and off
            // non-secure displays.
            this.Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new SignaturePadViewModel();
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            TextView tlHeader = FindViewById<TextView>(Resource.Id.tvtoolheadername);
            tlHeader.Text = this.Resources.GetString(Resource.String.txtsignatureheadername);
            // This falls back to "default" when the Intent carries no "Navigation From" extra.
            viewFrom = Intent.GetStringExtra(navigationFrom) ?? "default";
            signaturepad = FindViewById<SignaturePadView>(Resource.Id.signaturePad);
            signaturepad.BackgroundImageView.SetAdjustViewBounds(true);
            // The background image fills the pad, centred, with a 20-pixel margin on each side.
            var param = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            param.AddRule(LayoutRules.CenterInParent);
            param.SetMargins(20,20,20,20);
            signaturepad.BackgroundImageView.LayoutParameters = param;
            buttonSave = FindViewById<Button>(Resource.Id.signatureSave);
            LinearLayout btnview = FindViewById<LinearLayout>(Resource.Id.btnholder);
            buttonSave.SetBackgroundResource(Resource.Color.BtnBackColor);
            btnview.SetBackgroundResource(Resource.Color.LandatroRedColor);
            buttonSave.SetBackgroundResource(Resource.Color.FontColor);
            buttonSave.SetTextColor(Android.Graphics.Color.White);
            buttonSave.Click += (sender, e) => {
                // On a blank pad a message is shown whose OK button only closes it, and the
                // handler returns without saving anything.
                if (signaturepad.IsBlank)
                {
                    Android.App.AlertDialog.Builder signaturedialog;
                    // API level 19 and lower get the default dialog theme. Newer versions use
                    // AlertDialogTheme.
                    if((int)Build.VERSION.SdkInt <= 19)
                    {
                        signaturedialog = new Android.App.AlertDialog.Builder(this);
                    }
                    else
                    {
                        signaturedialog = new Android.App.AlertDialog.Builder(this, Resource.Style.AlertDialogTheme);
                    }
                    signaturedialog.SetMessage(this.Resources.GetString(Resource.String.txtsignatureblankmsg));
                    signaturedialog.SetNeutralButton(this.Resources.GetString(Resource.String.txtsignatureblankok), (senderAlert, args) =>
                    {
                        return;
                    });
                    signaturedialog.Create().Show();
                    return; 
                }
                else
                {
                    try
                    {
                        System.Drawing.PointF[] points = signaturepad.Points;
                        var bitmap = signaturepad.GetImage(false, true);
                        // Every signature is scaled to 220x220, a fixed size the share generation
                        // receives; this throws if GetImage returns null, and the catch below
                        // reports it.
                        bitmap = Bitmap.CreateScaledBitmap(bitmap, 220, 220, false);
                        if (bitmap != null)
                        {
                            // The scaled bitmap is written to SharesPic.png in the folder
                            // CreateSharesDirectory returns.
                            var dir = Util.CreateSharesDirectory(@"SharesPic.png");
                            Android.Net.Uri uri = Android.Net.Uri.Parse(dir);
                            // The file is written before the command runs, so the path the view
                            // model gets already points to the saved image.
                            Util.SaveBitmapToFile(bitmap, dir);
                            viewModel.SaveSignatureCommand.Execute(dir);
                        }
                    }
                    catch(Exception ex)
                    {
                        // The full exception is logged with the activity name as its tag, and the
                        // user sees a toast asking them to try again.
                        Android.Util.Log.Error(nameof(SignaturePadActivity), ex.ToString());
                        Toast.MakeText(this, GetString(Resource.String.try_again), ToastLength.Long).Show();
                    }
                }
            };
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
