/*
 * Screen for setting a new passcode. The two text boxes feed PinViewModel on every keystroke, and
 * the view model decides when Submit is enabled. The activity finishes once the view model reports
 * it can progress to settings. The window is secure, and the view model is started on each resume
 * and stopped only once, when the activity is destroyed.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// New passcode, typed twice; submitting stores it and turns the passcode on. Opened with
    /// [PasscodeChangeType] (turn on or change).
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SetPasscodeActivity : BaseActivity
    {
        EditText edpin, edreenterpin;
        Button btnsubmit;
        PinViewModel viewModel;

        protected override int LayoutResource => Resource.Layout.activity_setpasscode_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The secure flag keeps the typed passcode out of screenshots and the recent-apps
            // preview.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            edpin = FindViewById<EditText>(Resource.Id.ed_pwd);
            edreenterpin = FindViewById<EditText>(Resource.Id.ed_reenterpwd);
            btnsubmit = FindViewById<Button>(Resource.Id.btn_submit);

            // Turning on and changing set the passcode the same way.
            LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            viewModel = new PinViewModel();
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            btnsubmit.Enabled = viewModel.SubmitEnabled;
            edpin.TextChanged += (sender, e) => viewModel.Pin = edpin.Text;
            edreenterpin.TextChanged += (sender, e) => viewModel.ReEnterPin = edreenterpin.Text;
            // Removing before adding keeps exactly one Click handler on the button.
            btnsubmit.Click -= Btnsubmit_Click;
            btnsubmit.Click += Btnsubmit_Click;
        }

        void Btnsubmit_Click(object sender, EventArgs e)
        {
            viewModel.SubmitCommand.Execute(null);
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property changes may arrive on another thread, so the views are updated on the UI
            // thread.
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case PinViewModel.SubmitEnabledPropertyName:
                        btnsubmit.Enabled = viewModel.SubmitEnabled;
                        break;
                    case PinViewModel.CanProgressPropertyName:
                        // Only a progress to "GoToSettings" closes the screen; any other target
                        // leaves it open.
                        if (viewModel.CanProgress && viewModel.ProgressTo == "GoToSettings")
                        {
                            Finish();
                        }
                        break;
                }
            });
        }

        protected override void OnResume()
        {
            base.OnResume();
            viewModel.OnAppearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Detaching first means changes raised while the view model disappears no longer reach
            // this finished activity.
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
            viewModel.OnDisappearing();
        }
    }
}
