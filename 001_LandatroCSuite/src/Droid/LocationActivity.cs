/*
 * Reads the last position the GPS provider knows and shows it as text. On Send, it hands the
 * position and a message type fitted to the chat to the chat's view model, through
 * LocationViewModel. The chat's view model and the evaporate time come through the navigation
 * service. The screen closes after one send.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Shows the phone's position and sends it to the chat as a location message
    /// ("latitude,longitude@label"). Opened with [the chat's view model, evaporate time].
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class LocationActivity : BaseActivity
    {
        LocationViewModel viewModel;
        TextView tvLocAddress;
        Button sendLocationButton;
        int evaporateTime;
        string position;

        protected override int LayoutResource => Resource.Layout.activity_location_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new LocationViewModel();
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            viewModel.ParentViewModel = parameters[0] as ConversationViewModel;
            // The second parameter is unboxed to int. Zero means the message does not evaporate.
            evaporateTime = (int)parameters[1];
            tvLocAddress = FindViewById<TextView>(Resource.Id.tv_locaddress);
            sendLocationButton = FindViewById<Button>(Resource.Id.btn_SendLocation);

            // Only the GPS provider's cached fix is used. With none yet, the send button is
            // disabled and position stays null.
            var location = ((LocationManager)GetSystemService(LocationService)).GetLastKnownLocation(LocationManager.GpsProvider);
            if (location != null)
            {
                // Invariant culture keeps the decimal point a dot, so 48.1372 and 11.5756 give
                // "48.1372,11.5756". A comma decimal would clash with the separator between the
                // two numbers.
                position = location.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + location.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                tvLocAddress.Text = position;
            }
            else
            {
                tvLocAddress.Text = GetString(Resource.String.location_not_available);
                sendLocationButton.Enabled = false;
            }
            sendLocationButton.Click += SendLocationButton_Click;
        }

        /// <summary>
        /// The chat's text and message type become the location's, as for a shared contact.
        /// </summary>
        private void SendLocationButton_Click(object sender, EventArgs e)
        {
            var messageType = MessageType.Location;
            // One-to-one chats keep Location. A private group uses GroupLocation, and a public
            // group uses PublicGroup together with GroupLocation.
            switch (viewModel.ParentViewModel.Friend.FriendType)
            {
                case FriendType.PrivateGroup:
                    messageType = MessageType.GroupLocation;
                    break;
                case FriendType.PublicGroup:
                    messageType = MessageType.PublicGroup | MessageType.GroupLocation;
                    break;
            }
            if (evaporateTime != 0)
            {
                // For example, a public group with evaporateTime 30 sends PublicGroup,
                // GroupLocation and Evaporate.
                messageType |= MessageType.Evaporate;
            }
            viewModel.ParentViewModel.Text = position + "@" + position;
            viewModel.ParentViewModel.MessageType = messageType;
            viewModel.SendLocationCommand.Execute(evaporateTime);
            Finish();
        }
    }
}
