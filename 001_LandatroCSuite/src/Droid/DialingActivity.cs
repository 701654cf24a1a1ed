/*
 * Shows a ringing outgoing call and follows a DialingViewModel. The status text tracks
 * DialStatusText, and either close flag finishes the activity. The display name and call id come
 * from the navigation parameters or, when those are absent, from intent extras; the call id is
 * kept for the hang-up request. OnCreate marks the shared call-screen state as dialing. The
 * property subscription lasts from OnCreate to OnDestroy, while OnAppearing and OnDisappearing
 * follow resume and stop.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The outgoing call while it rings: the callee's name, the call's state and the end button.
    /// It closes when the call is answered (the in-call screen takes over) or ends.
    /// </summary>
    [Activity(Theme = "@style/CallTheme", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class DialingActivity : BaseActivity
    {
        DialingViewModel viewModel;
        TextView tvName, tvDialling;
        Button endCallButton;
        /// <summary>
        /// Used only to build the HangUpCall. It is null when neither the parameters nor the extras
        /// carry it.
        /// </summary>
        string callId;

        protected override int LayoutResource => Resource.Layout.dialling_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            string displayName;
            // A navigation passes [recipients, name, call id, call type]; the dashboard reopening
            // the call from its notification passes the name and the call id as extras.
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                // The recipients at index 0 and the call type at index 3 are not read here.
                displayName = parameters[1] as string;
                callId = parameters[2] as string;
            }
            else
            {
                displayName = Intent.GetStringExtra("DisplayName");
                callId = Intent.GetStringExtra("sid");
            }

            viewModel = new DialingViewModel(null);
            // A missing name becomes an empty string, so the name view never receives null.
            viewModel.DisplayUsername = displayName ?? string.Empty;
            tvName = FindViewById<TextView>(Resource.Id.tvName);
            tvDialling = FindViewById<TextView>(Resource.Id.tv_Dialling);
            endCallButton = FindViewById<Button>(Resource.Id.btn_EndCall);
            tvName.Text = viewModel.DisplayUsername;
            tvDialling.Text = viewModel.DialStatusText;
            endCallButton.Click += EndCallButton_Click;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Records in the shared SharedUtils state that the dialing screen is the call screen
            // now showing.
            SharedUtils.CallScreenState = CallScreenState.Dial;
        }

        private void EndCallButton_Click(object sender, EventArgs e)
        {
            // The hang-up is sent with CancelCall as its reason. The activity then finishes at
            // once, without waiting for the view model's close flags.
            viewModel.EndCallCommand.Execute(new HangUpCall(callId, true, CallDisconnectedReason.CancelCall, ActorSystemRefs.ActiveAccount));
            Finish();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both the text update and Finish must run on the UI thread, and the change may be
            // raised from another thread.
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(DialingViewModel.DialStatusText):
                        tvDialling.Text = viewModel.DialStatusText;
                        break;
                    case nameof(DialingViewModel.IsDialingScreenClose):
                    case nameof(DialingViewModel.IsCallScreenClose):
                        // Both flags are read on either change, so whichever one is true finishes
                        // the screen.
                        if (viewModel.IsDialingScreenClose || viewModel.IsCallScreenClose)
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

        protected override void OnStop()
        {
            base.OnStop();
            viewModel.OnDisappearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribing at destroy keeps a late change from calling Finish or touching the
            // views of a finished activity.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
