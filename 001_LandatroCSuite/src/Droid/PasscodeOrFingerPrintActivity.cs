/*
 * Shows whether the passcode lock is on and routes the user's choice. Turning it on or changing it
 * goes through PasscodeViewModel, and turning it off goes to the PIN check page. The on/off state
 * comes from the active account's settings, and both labels depend on it.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Passcode lock settings: turn it on (set a passcode), change it, or turn it off, which asks
    /// for the current passcode first.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PasscodeOrFingerPrintActivity : BaseActivity
    {
        TextView tvPasscodeOnOff, tvChangePasscode;
        PasscodeViewModel viewModel;

        protected override int LayoutResource => Resource.Layout.activity_passcode_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            tvPasscodeOnOff = FindViewById<TextView>(Resource.Id.tv_passcodeOnOff);
            tvChangePasscode = FindViewById<TextView>(Resource.Id.tv_changepasscode);
            viewModel = new PasscodeViewModel();

            // The change label is fixed, while the on/off label is set in OnResume from the
            // current setting.
            tvChangePasscode.Text = "Change passcode";
            tvPasscodeOnOff.Click -= TvPasscodeOnOff_Click;
            tvPasscodeOnOff.Click += TvPasscodeOnOff_Click;
            tvChangePasscode.Click -= TvChangePasscode_Click;
            tvChangePasscode.Click += TvChangePasscode_Click;
        }

        /// <summary>
        /// A new AccountSettings is made on every read; nothing is cached here.
        /// </summary>
        bool IsPasscodeOn => new AccountSettings(ActorSystemRefs.ActiveAccount).IsTurnPasscodeEnable;

        void TvPasscodeOnOff_Click(object sender, EventArgs e)
        {
            if (IsPasscodeOn)
            {
                // "Settings" is passed to the PIN check page as its only parameter.
                ActorSystemRefs.Navigation.NavigateTo("ValidatePinPage", new object[] { "Settings" });
            }
            else
            {
                viewModel.PasscodeCommand.Execute(PasscodeChangeType.TurnPasscodeOn);
            }
        }

        void TvChangePasscode_Click(object sender, EventArgs e)
        {
            viewModel.PasscodeCommand.Execute(PasscodeChangeType.ChangePasscode);
        }

        /// <summary>
        /// The passcode pages change the setting, so it is read again each time this screen shows.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            var isOn = IsPasscodeOn;
            tvPasscodeOnOff.Text = isOn ? "Turn passcode off" : "Turn passcode on";
            // Change is offered only while a passcode is on.
            tvChangePasscode.Visibility = isOn ? ViewStates.Visible : ViewStates.Gone;
            viewModel.OnAppearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Paired with the OnAppearing call in OnResume.
            viewModel.OnDisappearing();
        }
    }
}
