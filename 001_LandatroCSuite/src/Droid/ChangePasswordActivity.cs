/*
 * Copies the three password fields into a ChangePasswordViewModel on every keystroke and runs its
 * change command on submit. The view model decides when submitting is allowed. Its SubmitEnabled
 * and IsBusy changes drive the button, and the end of a busy period shows the result message as a
 * toast. The PropertyChanged subscription lasts from OnCreate to OnDestroy.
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
    /// Old password, new password typed twice; the server's answer is shown as a toast.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangePasswordActivity : BaseActivity
    {
        EditText edoldpwd, ednewpassword, edconfirmpassword;
        Button btnsubmit;
        ChangePasswordViewModel viewModel;
        /// <summary>
        /// One MessageDialog serves every toast this screen shows.
        /// </summary>
        MessageDialog messageDialog = new MessageDialog();

        protected override int LayoutResource => Resource.Layout.activity_change_password_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            edoldpwd = FindViewById<EditText>(Resource.Id.ed_oldpwd);
            ednewpassword = FindViewById<EditText>(Resource.Id.ed_newpassword);
            edconfirmpassword = FindViewById<EditText>(Resource.Id.ed_confirmpassword);
            btnsubmit = FindViewById<Button>(Resource.Id.btn_submit);

            viewModel = new ChangePasswordViewModel();
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            // The initial state comes straight from the view model; later changes arrive through
            // ViewModelPropertyChanged.
            btnsubmit.Enabled = viewModel.SubmitEnabled;
            edoldpwd.TextChanged += (sender, e) => viewModel.OldPassword = edoldpwd.Text;
            ednewpassword.TextChanged += (sender, e) => viewModel.NewPassword = ednewpassword.Text;
            edconfirmpassword.TextChanged += (sender, e) => viewModel.ReEnterPassword = edconfirmpassword.Text;
            // Detaching first leaves a single handler, so one tap runs the command once.
            btnsubmit.Click -= Btnsubmit_Click;
            btnsubmit.Click += Btnsubmit_Click;
        }

        void Btnsubmit_Click(object sender, EventArgs e)
        {
            viewModel.ChangeUserPasswordCommand.Execute(null);
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every case touches views, so the whole switch runs on the UI thread, whichever
            // thread raised the change.
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case ChangePasswordViewModel.SubmitEnabledPropertyName:
                        // The button is on only when the input is acceptable and no request is
                        // running. For example, valid input during a request keeps the button off,
                        // which blocks a second submit.
                        btnsubmit.Enabled = viewModel.SubmitEnabled && !viewModel.IsBusy;
                        break;
                    // Both cases recompute the same value, because a change to either property
                    // alone can flip it.
                    case BaseViewModel.IsBusyPropertyName:
                        btnsubmit.Enabled = viewModel.SubmitEnabled && !viewModel.IsBusy;
                        // The answer is set just before busy ends; showing it here shows a
                        // repeated answer again.
                        if (!viewModel.IsBusy && !string.IsNullOrEmpty(viewModel.ChangePasswordErrorMsg))
                        {
                            messageDialog.SendToast(viewModel.ChangePasswordErrorMsg);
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
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
            // OnDisappearing runs only when the activity is destroyed, while OnAppearing runs at
            // every resume.
            viewModel.OnDisappearing();
        }
    }
}
