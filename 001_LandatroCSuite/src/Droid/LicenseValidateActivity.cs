/*
 * Asks the user of an expired account to enter the password again, and runs the login through
 * LicenseValidateViewModel. The account id arrives as the first navigation parameter. The email
 * stored for that account is shown read-only and copied to the view model, and the password box
 * pushes its trimmed text into the view model on every change. The view model's property changes
 * drive the screen: IsBusy locks the inputs behind a busy indicator and later unlocks them and
 * reports UserRegistrationException, LogInEnabled switches the login button, and Email refreshes
 * the read-only field.
 */
using System;
using Android.OS;
using Android.App;
using Android.Widget;
using Android.Content.PM;
using Android.Content;
using System.ComponentModel;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.ViewModels;
using Com.Syncfusion.Sfbusyindicator;
using Com.Syncfusion.Sfbusyindicator.Enums;

namespace Landatro.CSuite.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,Theme = "@style/DashboardLandatroTheme")]
    public class LicenseValidateActivity : BaseActivity
    {
        Button btnlogin, btnforgotpassword;
        EditText edemail, edpassword;
        string ExpiredAccountId=string.Empty;
        static MessageDialog messageDialog;
        LicenseValidateViewModel viewModel;
        SfBusyIndicator busyIndicator;
         LinearLayout parentLayout;

        protected override int LayoutResource => Resource.Layout.licenseValidate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            parentLayout = FindViewById<LinearLayout>(Resource.Id.cpView);
            edemail = FindViewById<EditText>(Resource.Id.edusername);
            edpassword = FindViewById<EditText>(Resource.Id.edpassword);
            btnlogin = FindViewById<Button>(Resource.Id.btnlogin);
            btnforgotpassword = FindViewById<Button>(Resource.Id.btnforgotpassword);
           
            // The email always comes from the stored account settings. The field stays disabled
            // here, and the Email case in the handler disables it again.
            edemail.Enabled = false;
            viewModel = new LicenseValidateViewModel();
            messageDialog = new MessageDialog();
            
            // The handler is attached before Email and Password are set below, so any change
            // notices those assignments raise already reach it.
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            edpassword.RequestFocus();

            var licenseDetails = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (licenseDetails != null)
            {
                ExpiredAccountId = licenseDetails[0] as string;
                viewModel.ExpiredAccountId = ExpiredAccountId;
            }

            // This runs only when an id was passed. AccountSettings is built from that id so its
            // stored email can fill the field and the view model.
            if (!string.IsNullOrEmpty(ExpiredAccountId))
            {
                viewModel.ExpiredAccountId = ExpiredAccountId;
                var actsettings = new AccountSettings(ExpiredAccountId);
                edemail.Text = actsettings.Email;
                viewModel.Email = edemail.Text;
            }

            // The password is reset to empty on every create, so nothing typed earlier survives
            // when the screen is recreated.
            viewModel.Password = "";
            edpassword.Text = viewModel.Password;
            edpassword.TextChanged += (sender, e) =>
            {
                // The text is trimmed, so leading or trailing spaces typed in the box never reach
                // the view model.
                viewModel.Password = edpassword.Text.Trim();
            };

            // The button state is read once here. Later changes arrive through the LogInEnabled
            // case of the handler.
            btnlogin.Enabled = viewModel.LogInEnabled;
            btnforgotpassword.SetTextColor(Android.Graphics.Color.Black);
            btnforgotpassword.Click -= Btnforgotpassword_Click;
            btnforgotpassword.Click += Btnforgotpassword_Click;
            btnlogin.Click -= Btnlogin_Click;
            btnlogin.Click += Btnlogin_Click;
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Change notices can be raised off the UI thread, so all view updates are posted to
            // the UI thread.
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(viewModel.IsBusy):
                        // When busy, a new indicator is built and added to parentLayout. When not
                        // busy, the last one built is stopped and removed from the layout.
                        if (viewModel.IsBusy)
                        {
                            edemail.Enabled = false;
                            edpassword.Enabled = false;
                            btnlogin.Clickable = false;
                            btnlogin.Enabled = false;
                            busyIndicator = new SfBusyIndicator(this);
                            busyIndicator.TextColor = Resources.GetColor(Resource.Color.FontColor);
                            busyIndicator.SetBackgroundColor(Resources.GetColor(Resource.Color.BusyIndicatorColor));
                            busyIndicator.ViewBoxWidth = 40;
                            busyIndicator.ViewBoxHeight = 40;
                            busyIndicator.TextSize = 18;
                            busyIndicator.IsBusy = true;
                            busyIndicator.AnimationType = AnimationTypes.Gear;
                            parentLayout.AddView(busyIndicator);
                        }
                        else
                        {
                            // Only the password box and the button are unlocked again. The email
                            // field stays read-only.
                            edpassword.Enabled = true;
                            btnlogin.Clickable = true;
                            btnlogin.Enabled = true;
                            busyIndicator.IsBusy = false;
                            // The view model's UserRegistrationException goes to the message
                            // dialog each time a busy period ends.
                            messageDialog.SendMessage(viewModel.UserRegistrationException);
                            parentLayout.RemoveView(busyIndicator);
                        }
                        break;
                    case nameof(viewModel.LogInEnabled):
                        btnlogin.Enabled = viewModel.LogInEnabled;
                        // The text is white when login is possible and a different fixed colour
                        // when it is not.
                        if (viewModel.LogInEnabled)
                        {
                            btnlogin.SetTextColor(Android.Graphics.Color.ParseColor("#FFFFFF"));
                        }
                        else
                        {
                            btnlogin.SetTextColor(Android.Graphics.Color.ParseColor("#48669A"));
                        }
                        break;
                    case nameof(viewModel.Email):
                        edemail.Text = viewModel.Email;
                        edemail.Enabled = false;
                        break;
                }
            });
        }

        /// <summary>
        /// Removing the handler before adding it keeps exactly one subscription. This covers the
        /// first resume after OnCreate has already subscribed.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (viewModel != null)
            {
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.PropertyChanged += ViewModelPropertyChanged;
                viewModel.OnAppearing();
            }
        }
        protected override void OnStop()
        {
            base.OnStop();
            // The subscription is dropped on stop and added back in OnResume.
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (viewModel != null)
            {
                viewModel.OnDisappearing();
            }
        }

        private void Btnforgotpassword_Click(object sender, EventArgs e)
        {
        }

        void Btnlogin_Click(object sender, EventArgs e)
        {
            viewModel.LogInCommand.Execute(null);
        }
    }
}
