/*
 * Shows the licence-expired screen for one account and sends each of its three buttons to a
 * command on a LicenceExpiredViewModel. OnCreate reads the expired account id from the navigation
 * parameter that came with the Intent, passes it to the view model, and uses the count of stored
 * accounts to pick which account buttons to show. OnResume and OnDestroy pass the screen's
 * lifetime on to the view model's OnAppearing and OnDisappearing.
 */
using System;
using Android.OS;
using Android.App;
using Android.Widget;
using Android.Content.PM;
using Landatro.CSuite.Droid.Services;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.ViewModels.Registration;
using System.Timers;
using GalaSoft.MvvmLight;
using System.ComponentModel;

namespace Landatro.CSuite.Droid
{
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,Theme = "@style/DashboardLandatroTheme",LaunchMode =LaunchMode.SingleTask)] 
    public class LicenseExpiredActivity : BaseActivity
    {
        Button btnlogin, btnswitchaccount, btnaddaccount;
        TextView tvlicnseExpired;
        /// <summary>
        /// This stays empty when no navigation parameter was passed, and then the view model gets
        /// no id.
        /// </summary>
        string ExpiredAccountId=string.Empty;
        LicenceExpiredViewModel viewModel;

        protected override int LayoutResource => Resource.Layout.licenseExpired;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            tvlicnseExpired = FindViewById<TextView>(Resource.Id.lbllicnseexpired);
            btnlogin = FindViewById<Button>(Resource.Id.btnlogin);
            btnswitchaccount = FindViewById<Button>(Resource.Id.btnswitchaccount);
            btnaddaccount = FindViewById<Button>(Resource.Id.btnaddaccount);
            // The account id is expected as the first element of the parameter array.
            var gethint = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            viewModel = new LicenceExpiredViewModel();

            if (gethint != null)
            {
                // The as-cast gives null instead of throwing when the first element is not a
                // string.
                ExpiredAccountId = gethint[0] as string;
                viewModel.ExpiredAccountId = ExpiredAccountId;
            }

            var accounts = AppSettings.Instance.GetAccounts();
            // Switching is offered only with two or more stored accounts. With a null list, zero
            // accounts or one account, Switch is hidden and Add is shown. In the first branch the
            // Add button keeps the visibility set by the layout.
            if (accounts != null && accounts.Count > 1)
            {
                btnswitchaccount.Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                btnswitchaccount.Visibility = Android.Views.ViewStates.Gone;
                btnaddaccount.Visibility = Android.Views.ViewStates.Visible;
            }

            // Each handler is removed before it is added, so wiring the same button again cannot
            // attach it twice and run the command twice per tap.
            btnlogin.Click -= Btnlogin_Click;
            btnlogin.Click += Btnlogin_Click;
            btnswitchaccount.Click -= Btnswitchaccount_Click;
            btnswitchaccount.Click += Btnswitchaccount_Click;
            btnaddaccount.Click -= Btnaddaccount_Click;
            btnaddaccount.Click += Btnaddaccount_Click;
        }

        private void Btnaddaccount_Click(object sender, EventArgs e)
        {
            viewModel.AddAccountCommand.Execute(null);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (viewModel != null)
            {
                viewModel.OnAppearing();
            }
        }
        protected override void OnStop()
        {
            base.OnStop();
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (viewModel != null)
            {
                viewModel.OnDisappearing();
            }
        }
         void Btnswitchaccount_Click(object sender, EventArgs e)
        {
            viewModel.SwitchAccountCommand.Execute(null);
        }

        void Btnlogin_Click(object sender, EventArgs e)
        {
            viewModel.LogInCommand.Execute(null);
        }
    }
}
