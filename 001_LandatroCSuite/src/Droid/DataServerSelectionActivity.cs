/*
 * Two buttons set IsEnterpriseServer on a DataServerSelectionViewModel and then run the same
 * SelectAccountCommand, so the flag is the only difference between the two paths. On both paths
 * the flag is assigned before Execute, so the command sees the choice just made.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Choice of the data server before sign-in: the standard one or the user's own, whose URL the
    /// e-mail page then asks for.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DataServerSelectionActivity : BaseActivity
    {
        Button btncloud, btnenterprise;
        DataServerSelectionViewModel viewModel;

        protected override int LayoutResource => Resource.Layout.activity_data_server_selection_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            btncloud = FindViewById<Button>(Resource.Id.btncloud);
            btnenterprise = FindViewById<Button>(Resource.Id.btnenterprise);
            viewModel = new DataServerSelectionViewModel();

            // Removing before adding keeps a single handler per button.
            btncloud.Click -= Btncloud_Click;
            btncloud.Click += Btncloud_Click;
            btnenterprise.Click -= Btnenterprise_Click;
            btnenterprise.Click += Btnenterprise_Click;
        }

        void Btncloud_Click(object sender, EventArgs e)
        {
            viewModel.IsEnterpriseServer = false;
            viewModel.SelectAccountCommand.Execute(null);
        }

        void Btnenterprise_Click(object sender, EventArgs e)
        {
            viewModel.IsEnterpriseServer = true;
            viewModel.SelectAccountCommand.Execute(null);
        }

        protected override void OnResume()
        {
            base.OnResume();
            viewModel.OnAppearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // OnDisappearing runs once, at destroy, while OnAppearing runs at every resume.
            viewModel.OnDisappearing();
        }
    }
}
