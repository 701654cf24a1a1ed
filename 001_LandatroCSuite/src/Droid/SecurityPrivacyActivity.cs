/*
 * Shows the security and privacy settings screen and turns taps on its rows into commands on a
 * SecurityPrivacyViewModel. OnCreate builds the view model, attaches a parent SettingsViewModel if
 * the navigation service passed one, wires the handlers and marks the window secure so its content
 * is kept out of screenshots. OnResume and OnStop pass the screen's visibility on to the view
 * model, and the toolbar Home item navigates back to SettingsActivity.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Rotation and screen size changes do not recreate the activity, so the view model and the
    /// wired handlers survive them.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class SecurityPrivacyActivity : BaseActivity
    {
        TextView tvChangePassword, tvPasscodeLock, tvShredMode;
        Android.Support.V7.Widget.SwitchCompat receiptsenableswitch;
        protected override int LayoutResource => Resource.Layout.layout_SettingsView;
        SecurityPrivacyViewModel viewModel;

        /// <summary>
        /// The requested resid is ignored, so AppTheme is applied whatever theme is asked for.
        /// </summary>
        public override void SetTheme(int resid)
        {
            base.SetTheme(Resource.Style.AppTheme);
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            viewModel = new SecurityPrivacyViewModel();

            // Only the first element of the passed array is read; if it is not a
            // SettingsViewModel, the `as` cast leaves ParentViewModel null.
            var passedParameter = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);

            if (passedParameter != null)
            {
                viewModel.ParentViewModel = passedParameter[0] as SettingsViewModel;
            }

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.Title = GetString(Resource.String.securityprivacyheader);
            tvChangePassword = FindViewById<TextView>(Resource.Id.tvChangePassword);
            tvPasscodeLock = FindViewById<TextView>(Resource.Id.tvPasscodeLock);
            tvShredMode = FindViewById<TextView>(Resource.Id.tvShredMode);
            receiptsenableswitch = FindViewById<Android.Support.V7.Widget.SwitchCompat>(Resource.Id.receiptsenableswitch);
            receiptsenableswitch.SetTextColor(Color.Black);
            tvPasscodeLock.Visibility = ViewStates.Visible;
            // All three rows share one handler, which picks a command by the clicked view's Id.
            tvChangePassword.Click += OnSetSecurity_Click;
            tvPasscodeLock.Click += OnSetSecurity_Click;
            tvShredMode.Click += OnSetSecurity_Click;
            receiptsenableswitch.CheckedChange += Receiptsenableswitch_CheckedChange;
            // The switch has its handler attached but is hidden, so users cannot toggle it from
            // this screen.
            receiptsenableswitch.Visibility = ViewStates.Gone;

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                var intnet = new Intent(this, typeof(SettingsActivity));
                // ClearTop reuses an existing SettingsActivity in the task and finishes the
                // activities above it, instead of stacking a new copy.
                intnet.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                StartActivity(intnet);
                return true;
            }
            return base.OnOptionsItemSelected(item);

        }

        void OnSetSecurity_Click(object sender, EventArgs e)
        {
            // The cast holds because every view registered with this handler is a TextView.
            var view = (TextView)sender;
            switch (view.Id)
            {
                case Resource.Id.tvChangePassword:

                    viewModel.ChangePasswordCommand.Execute(null);
                    break;

                case Resource.Id.tvPasscodeLock:

                    viewModel.PasscodeOrFingerPrintCommand.Execute(null);
                    break;

                case Resource.Id.tvShredMode:
                    viewModel.ShredModeCommand.Execute(null);
                    break;

                default:
                    break;
            }
        }
        void Receiptsenableswitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                viewModel.IsSendReadReceiptsEnable = true;
            }
            else
            {
                viewModel.IsSendReadReceiptsEnable = false;
            }
        }
        /// <summary>
        /// OnCreate has already assigned viewModel by this point, so the null check is only a
        /// guard.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (viewModel != null)
            {
                viewModel.OnAppearing();
            }

        }
        /// <summary>
        /// Using OnStop means OnDisappearing runs only once the screen is fully hidden, not when it
        /// is merely paused.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            if (viewModel != null)
            {
                viewModel.OnDisappearing();
            }

        }
    }
}
