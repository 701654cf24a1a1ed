/*
 * Sign-in screen for one team. The e-mail and team name are shown read-only, each password
 * keystroke goes to SignInViewModel, and the Sign In button runs its command. The button is
 * enabled only while the view model allows sign-in and is not busy. A failure message from the
 * view model is shown as a toast when it stops being busy. The forgot-password button leaves with
 * the same e-mail, team and server URL this screen was opened with.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using ESS.ServerClient.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Password entry for the chosen team. Opened with [email, TenantInfo, server URL]; the same
    /// three go to the forgot-password page, which comes back here with them.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SignInActivity : BaseActivity
    {
        EditText edemail, edpassword;
        TextView tvteam;
        Button btnSignIn, btnforgotpassword;
        TenantInfo tenant;
        SignInViewModel viewModel;
        MessageDialog messageDialog = new MessageDialog();

        protected override int LayoutResource => Resource.Layout.fragment_sign_in_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            edemail = FindViewById<EditText>(Resource.Id.edemail);
            tvteam = FindViewById<TextView>(Resource.Id.tvteam);
            edpassword = FindViewById<EditText>(Resource.Id.edpassword);
            btnSignIn = FindViewById<Button>(Resource.Id.btn_signin);
            btnforgotpassword = FindViewById<Button>(Resource.Id.btnforgotpassword);

            viewModel = new SignInViewModel();
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            // Without parameters the view model keeps its defaults and tenant stays null.
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                tenant = parameters[1] as TenantInfo;
                // parameters[0] is the e-mail, [1] the team and [2] the server URL; a value of
                // another type becomes null through as.
                viewModel.Email = parameters[0] as string;
                viewModel.TenantId = tenant.TenantId.ToString();
                viewModel.TenantName = tenant.TenantName;
                viewModel.EnterpriseServerUrl = parameters[2] as string;
                // Registration uses the same server URL as sign-in.
                viewModel.RegistrationUrl = viewModel.EnterpriseServerUrl;
            }

            // The address was given on the e-mail page, so only the password is typed here.
            edemail.Text = viewModel.Email;
            edemail.Enabled = false;
            tvteam.Text = viewModel.TenantName;
            // The button's first state comes from the view model before any change event arrives.
            btnSignIn.Enabled = viewModel.SignInEnabled;

            edpassword.TextChanged += (sender, e) => viewModel.Password = edpassword.Text;
            btnSignIn.Click -= BtnSignIn_Click;
            btnSignIn.Click += BtnSignIn_Click;
            btnforgotpassword.Click -= Btnforgotpassword_Click;
            btnforgotpassword.Click += Btnforgotpassword_Click;
        }

        void BtnSignIn_Click(object sender, EventArgs e)
        {
            viewModel.SignInCommand.Execute(null);
        }

        void Btnforgotpassword_Click(object sender, EventArgs e)
        {
            // "SignIn" names the page to return to. The inner array has this screen's own
            // parameter layout, so returning here restores the same e-mail, team and URL.
            ActorSystemRefs.Navigation.NavigateTo("ForgotPassword", new object[] { "SignIn", new object[] { viewModel.Email, tenant, viewModel.EnterpriseServerUrl } });
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case SignInViewModel.SignInEnabledPropertyName:
                        // Both cases compute the same rule: with SignInEnabled true and IsBusy
                        // true the button stays disabled, so a second tap cannot start another
                        // sign-in while one runs.
                        btnSignIn.Enabled = viewModel.SignInEnabled && !viewModel.IsBusy;
                        break;
                    case BaseViewModel.IsBusyPropertyName:
                        btnSignIn.Enabled = viewModel.SignInEnabled && !viewModel.IsBusy;
                        // A failed attempt ends busy after setting its message; the message is
                        // shown then, so the same failure twice is shown twice.
                        if (!viewModel.IsBusy && !string.IsNullOrEmpty(viewModel.UserRegistrationException))
                        {
                            messageDialog.SendToast(viewModel.UserRegistrationException);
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
            // Detaching before OnDisappearing keeps late changes from reaching views of the
            // destroyed activity.
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
            viewModel.OnDisappearing();
        }
    }
}
