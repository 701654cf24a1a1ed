/*
 * Builds the call-details screen from the log item that the navigation service hands over. Every
 * button is routed to a command on a CallInfoViewModel that this activity creates and owns.
 * OnCreate reads the parameter before the views are bound, so the caller name and the adapter both
 * see the selected item. OnResume and OnStop bracket the view model's OnAppearing and
 * OnDisappearing.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Droid.Adapters;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The calls with one party, from the call log. Opened with [the log item]; the party can be
    /// called back (a conference again for a group call), messaged, or its picture viewed.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class CallInfoActivity : BaseActivity
    {
        CallInfoViewModel viewModel;
        RecyclerView callsRecyclerView;
        TextView tvCallerName;
        ImageView ivProfilePic;
        ImageButton callButton, chatButton;

        protected override int LayoutResource => Resource.Layout.activity_call_info_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Secure keeps the screen's content out of screenshots and the recent-apps preview.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new CallInfoViewModel();
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                // A parameter of another type becomes null through the as cast. The caller name is
                // then left empty by the null-conditional below.
                viewModel.SelectedLogItem = parameters[0] as VoiceCallLog;
            }
            tvCallerName = FindViewById<TextView>(Resource.Id.tvcallername);
            ivProfilePic = FindViewById<ImageView>(Resource.Id.iv_profilePic);
            callButton = FindViewById<ImageButton>(Resource.Id.call);
            chatButton = FindViewById<ImageButton>(Resource.Id.chat);
            callsRecyclerView = FindViewById<RecyclerView>(Resource.Id.user_callList);
            callsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            // The adapter shares this view model, so the list draws from the same state the
            // buttons act on.
            callsRecyclerView.SetAdapter(new CallInfoAdapter(this, viewModel));

            tvCallerName.Text = viewModel.SelectedLogItem?.DisplayName;
            callButton.Click += CallButton_Click;
            // Chat and the picture view both read ReciverId when the tap happens, not when the
            // handler is attached.
            chatButton.Click += (sender, e) => viewModel.ChatUserCommand.Execute(viewModel.SelectedLogItem.ReciverId);
            ivProfilePic.Click += (sender, e) => viewModel.ProfileFullViewCommand.Execute(viewModel.SelectedLogItem.ReciverId);
        }

        private void CallButton_Click(object sender, EventArgs e)
        {
            // A group call passes the whole log item to the conference command; a one-to-one call
            // passes only ReciverId.
            if (viewModel.SelectedLogItem.IsGroupCall)
            {
                viewModel.MakeConferenceCallCommand.Execute(viewModel.SelectedLogItem);
            }
            else
            {
                viewModel.MakeCallCommand.Execute(viewModel.SelectedLogItem.ReciverId);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnAppearing runs on every resume and OnDisappearing on every stop, so the pair may
            // run several times in the activity's life.
            viewModel.OnAppearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            viewModel.OnDisappearing();
        }
    }
}
