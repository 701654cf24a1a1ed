using System;
using System.ComponentModel;
using System.IO;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// A picked picture cut to the largest centred square, to become the profile picture of the
    /// user or of a group. Opened with [user or group id, picture path]; saving stores it as the
    /// profile picture and uploads it.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class CropImageActivity : BaseActivity
    {
        CropImageViewModel viewModel;
        ImageView cropView;
        Button saveButton, discardButton;
        Bitmap picture;

        protected override int LayoutResource => Resource.Layout.activity_image_crop_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new CropImageViewModel();
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            viewModel.UserID = parameters[0] as string;
            cropView = FindViewById<ImageView>(Resource.Id.cpView);
            saveButton = FindViewById<Button>(Resource.Id.btn_save);
            discardButton = FindViewById<Button>(Resource.Id.btn_discard);

            var bitmap = Util.GetScaledBitmapImage(parameters[1] as string, 640, 640);
            var side = Math.Min(bitmap.Width, bitmap.Height);
            picture = Bitmap.CreateBitmap(bitmap, (bitmap.Width - side) / 2, (bitmap.Height - side) / 2, side, side, null, false);
            cropView.SetImageBitmap(picture);
            saveButton.Click += SaveButton_Click;
            discardButton.Click += (sender, e) =>
            {
                viewModel.DiscardImageCommand.Execute(null);
                Finish();
            };
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// The picture is saved in the profile folder under the id, the name a profile download
        /// uses too, and a small copy becomes the thumbnail.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            var profilePath = System.IO.Path.Combine(new AccountSettings(ActorSystemRefs.ActiveAccount).ProfileBasePath, viewModel.UserID + ".jpg");
            Util.SaveBitmapToFile(picture, profilePath);
            using (var stream = new MemoryStream())
            {
                Util.GetResizedBitmap(picture, 100, 100).Compress(Bitmap.CompressFormat.Jpeg, 80, stream);
                viewModel.profileBitmap = stream.ToArray();
            }
            viewModel.SaveImageCommand.Execute(profilePath);
            Finish();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case CropImageViewModel.SaveButtonPropertyName:
                        saveButton.Enabled = !viewModel.SaveButtonDisabled;
                        break;
                    case CropImageViewModel.DiscardButtonPropertyName:
                        discardButton.Enabled = !viewModel.DiscardButtonDisabled;
                        break;
                }
            });
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
