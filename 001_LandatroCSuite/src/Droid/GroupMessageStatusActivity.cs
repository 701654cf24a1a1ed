/*
 * Asks the view model for one message's status and shows, in two lists, who has seen it and who
 * has it delivered. Both adapters are bound to the view model's lists, and the handler is hooked
 * before the command runs. Lists published as a result of the command therefore reach the screen.
 * Each row pairs a member's name with the matching time.
 */
using System.ComponentModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Which members of a group have seen a message and which have it delivered. Opened with
    /// [message token].
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class GroupMessageStatusActivity : BaseActivity
    {
        GroupMessageStatusViewModel viewModel;
        TextListAdapter<GroupSeenInfo> seenAdapter, deliveredAdapter;
        ListView seenListView, deliveredListView;

        protected override int LayoutResource => Resource.Layout.activity_group_message_status_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The secure window flag keeps the lists out of screenshots and off non-secure
            // displays.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new GroupMessageStatusViewModel();
            seenListView = FindViewById<ListView>(Resource.Id.grp_seen_status_list);
            deliveredListView = FindViewById<ListView>(Resource.Id.grp_deliver_status_list);
            // Rows read "<name>, <time>". LocalDateTime shifts the time to the phone's time zone,
            // and it is written in the current culture's format.
            seenAdapter = new TextListAdapter<GroupSeenInfo>(this, viewModel.GroupSeenList, info => info.DisplayName + ", " + info.SeenStatusTime.LocalDateTime);
            deliveredAdapter = new TextListAdapter<GroupSeenInfo>(this, viewModel.GroupDeliverdList, info => info.DisplayName + ", " + info.DeliveredStatusTime.LocalDateTime);
            seenListView.Adapter = seenAdapter;
            deliveredListView.Adapter = deliveredAdapter;
            // Hooked before the load below, so no change it raises is missed.
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                // Without parameters nothing is loaded, and both lists stay as created.
                viewModel.SelectMessageStatus.Execute(parameters[0] as string);
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes may be raised on other threads, but adapters must be updated on the UI
            // thread.
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(GroupMessageStatusViewModel.GroupSeenList):
                        seenAdapter.Items = viewModel.GroupSeenList;
                        break;
                    case nameof(GroupMessageStatusViewModel.GroupDeliverdList):
                        deliveredAdapter.Items = viewModel.GroupDeliverdList;
                        break;
                }
            });
        }

        protected override void OnResume()
        {
            base.OnResume();
            viewModel.OnAppearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            viewModel.OnDisappearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unhooked only here, so the lists keep following the view model while the screen is
            // stopped.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
