/*
 * Team list for an e-mail address. The parameters fill TeamsViewModel, the adapter draws its rows
 * from that view model, and a row tap passes the row position to ContinueCommand. No property
 * changes are listened to, so the list shows the teams given at creation.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using ESS.ServerClient.Core.Requests;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Lists the teams of the e-mail address; a tap signs in to that team. Opened with
    /// [email, teams, server URL].
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TeamSelectionActivity : BaseActivity
    {
        ListView teamsList;
        TeamSelectionAdapter adapter;
        TeamsViewModel viewModel;

        protected override int LayoutResource => Resource.Layout.fragment_team_selection_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            teamsList = FindViewById<ListView>(Resource.Id.teamselectionlist);
            viewModel = new TeamsViewModel();

            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                // parameters[0] is the e-mail, [1] the list of TenantInfo and [2] the server URL;
                // a value of another type becomes null.
                viewModel.Email = parameters[0] as string;
                viewModel.Teams = parameters[1] as List<TenantInfo>;
                viewModel.EnterpriseServerUrl = parameters[2] as string;
            }

            adapter = new TeamSelectionAdapter(this, viewModel);
            teamsList.Adapter = adapter;
            teamsList.ItemClick -= TeamsList_ItemClick;
            teamsList.ItemClick += TeamsList_ItemClick;
        }

        void TeamsList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The command gets the zero-based position of the tapped row, not the TenantInfo
            // itself.
            viewModel.ContinueCommand.Execute(e.Position);
        }

        protected override void OnResume()
        {
            base.OnResume();
            viewModel.OnAppearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // OnDisappearing runs only once, at destroy, while OnAppearing runs on every resume.
            viewModel.OnDisappearing();
        }
    }
}
