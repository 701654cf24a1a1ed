/*
 * Settings screen that forwards each tap to SettingsViewModel commands and shows the view model's
 * status list through a text adapter. Picking a new profile picture leaves the view model: the
 * system picker returns a URI, which is turned into a file path and sent to the crop page with the
 * active account. The view model is listened to only between OnResume and OnStop, and the profile
 * picture is reloaded on every resume. Orientation and screen-size changes are handled in place,
 * so rotating does not recreate the activity or its view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Settings: the own profile picture (view, change, remove), the status message (pick one of
    /// the list, type a new one, long press to delete one), the devices, security and privacy,
    /// log out and wipe data.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SettingsActivity : BaseActivity
    {
        /// <summary>
        /// Request code of the picture pick; OnActivityResult acts only on results carrying it.
        /// </summary>
        const int pickPictureId = 1;
        SettingsViewModel viewModel;
        TextListAdapter<UserStatus> statusAdapter;
        ImageView ivProfilePic, ivPickImage;
        ListView statusListView;
        EditText statusMessage;
        Button statusOk;
        TextView tvDevices, tvSecurityPrivacy, tvLogout, tvWipe;

        protected override int LayoutResource => Resource.Layout.activity_settings_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The secure flag keeps this screen out of screenshots and the recent-apps preview.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            viewModel = new SettingsViewModel();

            ivProfilePic = FindViewById<ImageView>(Resource.Id.iv_profilePic);
            ivPickImage = FindViewById<ImageView>(Resource.Id.iv_pickimage);
            statusListView = FindViewById<ListView>(Resource.Id.user_statuslist);
            statusMessage = FindViewById<EditText>(Resource.Id.status_message);
            statusOk = FindViewById<Button>(Resource.Id.status_ok);
            tvDevices = FindViewById<TextView>(Resource.Id.tv_devices);
            tvSecurityPrivacy = FindViewById<TextView>(Resource.Id.tv_securityprivacy);
            tvLogout = FindViewById<TextView>(Resource.Id.tv_logout);
            tvWipe = FindViewById<TextView>(Resource.Id.tv_wipe);

            // Each row shows the status's StatusMsg. The adapter starts with the view model's
            // current list and is given the new list whenever UserStatuses changes.
            statusAdapter = new TextListAdapter<UserStatus>(this, viewModel.UserStatuses, status => status.StatusMsg);
            statusListView.Adapter = statusAdapter;
            // The update and delete commands take a list, so the tapped status is wrapped in a
            // one-item list. A long press deletes without asking.
            statusListView.ItemClick += (sender, e) => viewModel.UpdateUserStatusCommand.Execute(new List<UserStatus> { statusAdapter[e.Position] });
            statusListView.ItemLongClick += (sender, e) => viewModel.DeleteUserStatusCommand.Execute(new List<UserStatus> { statusAdapter[e.Position] });
            statusOk.Click += StatusOk_Click;
            ivProfilePic.Click += (sender, e) => viewModel.ProfileFullViewCommand.Execute(ActorSystemRefs.ActiveAccount);
            ivProfilePic.LongClick += (sender, e) => viewModel.ProfileRemoveViewCommand.Execute(ActorSystemRefs.ActiveAccount);
            ivPickImage.Click += IvPickImage_Click;
            tvDevices.Click += (sender, e) => viewModel.ShowDevicesCommand.Execute(null);
            tvSecurityPrivacy.Click += (sender, e) => viewModel.SecurityPrivacyCommand.Execute(null);
            tvLogout.Click += (sender, e) => viewModel.LogoutCommand.Execute(null);
            tvWipe.Click += TvWipe_Click;
        }

        private void StatusOk_Click(object sender, EventArgs e)
        {
            // Empty text sends nothing. After sending, the box is cleared so a second tap does not
            // add the same message again.
            if (!string.IsNullOrEmpty(statusMessage.Text))
            {
                // A typed message becomes a new UserStatus with only its message set, sent through
                // the same command as a picked one.
                viewModel.UpdateUserStatusCommand.Execute(new List<UserStatus> { new UserStatus { _UserStatusMessage = statusMessage.Text } });
                statusMessage.Text = string.Empty;
            }
        }

        private void TvWipe_Click(object sender, EventArgs e)
        {
            // Wiping runs only after the user confirms; Cancel just closes the dialog.
            new Android.App.AlertDialog.Builder(this)
                .SetMessage("Do you want to wipe all data of this account from this device?")
                .SetPositiveButton(GetString(Resource.String.alert_ok), (senderAlert, args) => viewModel.WipeDataCommand.Execute(null))
                .SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) => { })
                .Create()
                .Show();
        }

        /// <summary>
        /// The picked picture is cut to the profile picture on the crop screen.
        /// </summary>
        private void IvPickImage_Click(object sender, EventArgs e)
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType("image/*");
            StartActivityForResult(intent, pickPictureId);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Cancelled picks, other request codes and results without a URI are ignored.
            if (requestCode == pickPictureId && resultCode == Result.Ok && data?.Data != null)
            {
                var path = Util.GetRealPath(this, data.Data);
                // When no file path can be made from the URI, the pick is dropped without a
                // message.
                if (!string.IsNullOrEmpty(path))
                {
                    // The crop page gets [account, path].
                    ActorSystemRefs.Navigation.NavigateTo("CropImagePage", new object[] { ActorSystemRefs.ActiveAccount, path });
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(SettingsViewModel.UserStatuses):
                        // The adapter's items are replaced with the view model's list so the rows
                        // show the new statuses.
                        statusAdapter.Items = viewModel.UserStatuses;
                        break;
                    case SettingsViewModel.OnShowNoDevicesError:
                        if (viewModel.ShowNoDevicesError)
                        {
                            Toast.MakeText(this, "No devices found", ToastLength.Short).Show();
                            // Clearing the flag after the toast means each error is shown once and
                            // not again on a later change.
                            viewModel.ShowNoDevicesError = false;
                        }
                        break;
                }
            });
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow only closes this screen.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The picture is read again on each return, so a changed or removed one shows.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // Without a stored thumbnail the default picture is shown.
            var profileImage = Util.GetProfileThumbnail(ActorSystemRefs.ActiveAccount);
            if (profileImage != null)
            {
                ivProfilePic.SetImageBitmap(profileImage);
            }
            else
            {
                ivProfilePic.SetImageResource(Resource.Drawable.profile_default_pic);
            }
            // Detaching before attaching keeps one subscription, since OnResume can run again
            // after OnPause without an OnStop in between.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            viewModel.OnAppearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Property changes while the screen is stopped are not received; OnResume subscribes
            // and runs OnAppearing again.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.OnDisappearing();
        }
    }
}
