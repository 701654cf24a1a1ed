/*
 * Shows one contact's profile. It reads a friend id passed through the navigation service, loads
 * that friend's details and device names from ContactInfoViewModel, and fills in the status,
 * mobile number, title, picture and a device list. Clearing the chat goes through a shared
 * confirmation dialog: tapping ClearChat opens it, and the Util.YesButtonClicked event calls back
 * into this activity, which runs ClearChatCommand for the same friend id. The status line is
 * fetched again on every resume. The shared event subscription is dropped in OnDestroy.
 */
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using System;
using System.Collections.Generic;

namespace Landatro.CSuite.Droid
{
    [Activity(Theme = "@style/DashboardLandatroTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ContactInfoActivity : BaseActivity
    {
        #region Declaration
        /// <summary>
        /// Taken from the first navigation parameter and stays null when none were passed; every
        /// view model call below uses it as it is.
        /// </summary>
        string friendId;
        TextView tvStatus,tvmobile;
        TextView ClearChat;
        TextView tvDevicesList;
        ImageView ivUserPic;
        SwitchCompat muteSwitch;
        ContactInfoViewModel viewModel;
        RecyclerView devicesRecyclerView;
        #endregion

        #region Properties
        protected override int LayoutResource => Resource.Layout.contactinfo;
        #endregion

        #region Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // FLAG_SECURE keeps the window contents out of screenshots and off non-secure
            // displays.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(this.Intent);
            if (parameters != null)
            {
                friendId = parameters[0] as string;
            }

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            viewModel = new ContactInfoViewModel();

            muteSwitch = FindViewById<SwitchCompat>(Resource.Id.muteSwitch);
            ivUserPic = FindViewById<ImageView>(Resource.Id.imageview_userpic);
            tvStatus = FindViewById<TextView>(Resource.Id.tvstatus);
            tvmobile = FindViewById<TextView>(Resource.Id.tvmobile);
            ClearChat = FindViewById<TextView>(Resource.Id.tvClearChat);
            tvDevicesList = FindViewById<TextView>(Resource.Id.tvLinkedDevices);
            devicesRecyclerView = FindViewById<RecyclerView>(Resource.Id.devicesRecyclerView);

            // Removing first stops this handler being attached twice to the shared Util event.
            Util.YesButtonClicked -= YesButtonClicked;
            Util.YesButtonClicked += YesButtonClicked;
            // The handler is attached before Checked is set from the friend record below, so that
            // assignment raises CheckedChange whenever it changes the value, and the handler
            // writes the mute state back to the database.
            muteSwitch.CheckedChange += MuteSwitch_CheckedChange;
            muteSwitch.SetTextColor(Android.Graphics.Color.Black);
            ClearChat.Click += delegate
            {
                var message = GetString(Resource.String.message_deletechat);
                // Only the dialog is shown here; the chat is cleared later by YesButtonClicked
                // once the user confirms.
                Util.DisplayAlertDialog(this, message, false, "", "");
            };


            Friend friend = viewModel.GetFriendDetails(friendId);
            List<string> devicesList = viewModel.GetAllUserDevices(friendId);
            var layoutManager = new LinearLayoutManager(this);
            devicesRecyclerView.SetLayoutManager(layoutManager);
            DevicesAdapter _adapter = new DevicesAdapter(this, devicesList);
            devicesRecyclerView.HasFixedSize = true;
            devicesRecyclerView.SetItemViewCacheSize(20);
            devicesRecyclerView.DrawingCacheEnabled = true;
            devicesRecyclerView.DrawingCacheQuality = Android.Views.DrawingCacheQuality.High;
            devicesRecyclerView.SetAdapter(_adapter);

            var collapsingToolBar = FindViewById<CollapsingToolbarLayout>(Resource.Id.toolbarLayout);
            if (friend != null)
            {
                // updateUserStatus fetches the friend again itself rather than using this local
                // copy.
                updateUserStatus();
                tvmobile.Text = friend.MobileNumber;
                muteSwitch.Checked = friend.IsMute;

                if (!string.IsNullOrEmpty(friend.DisplayName))
                {
                    collapsingToolBar.SetTitle(friend.DisplayName);
                }
            }

            // The title is black while the toolbar is expanded and white once it collapses.
            collapsingToolBar.SetExpandedTitleColor((int)Android.Graphics.Color.ParseColor("#000000"));
            collapsingToolBar.SetCollapsedTitleTextColor((int)Android.Graphics.Color.ParseColor("#FFFFFF"));

            // Falls back to the default picture both when there is no user id and when no
            // thumbnail is returned.
            if (friend != null && !string.IsNullOrEmpty(friend.UserId))
            {
                Android.Graphics.Bitmap profileImage = Util.GetProfileThumbnail(friend.UserId, "");

                if (profileImage != null)
                {
                    ivUserPic.SetImageBitmap(profileImage);
                }else {
                ivUserPic.SetImageResource(Resource.Drawable.profile_default_pic);
                }
            }
            else {
                ivUserPic.SetImageResource(Resource.Drawable.profile_default_pic);
            }
            // The switch is hidden after being wired and set, so the mute state cannot be changed
            // from this screen.
            muteSwitch.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Method for yes button clicked.
        /// </summary>
        private void YesButtonClicked()
        {
            // Greys the Clear chat label, then clears the chat for the friend id shown on this
            // screen.
            ClearChat.SetTextColor(Android.Graphics.Color.ParseColor("#8B8B8B"));
            viewModel.ClearChatCommand.Execute(friendId);
        }

        /// <summary>
        /// Method to handle mute switch event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MuteSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Both branches store the new state on the view model and then persist it; nothing is
            // written when friendId is null or empty.
            if (e.IsChecked)
            {
                viewModel.IsMuteEnabled = true;
                if (!string.IsNullOrEmpty(friendId))
                {
                    viewModel.MuteNotificationEnableUpdateToDb(friendId);
                }
            }
            else
            {
                viewModel.IsMuteEnabled = false;
                if (!string.IsNullOrEmpty(friendId))
                {
                    viewModel.MuteNotificationEnableUpdateToDb(friendId);
                }
            }
        }

        protected override void OnResume()
        {
            // Runs on each return to the foreground, so the status text matches the stored friend
            // record at that moment.
            updateUserStatus();
            base.OnResume();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            // Every menu item is reported as handled, but only the Up button does anything.
            if (itemId == Android.Resource.Id.Home)
            {
                Finish();
            }
            return true;
        }


        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribing the shared event stops a destroyed activity from reacting to later
            // dialog confirmations.
            Util.YesButtonClicked -= YesButtonClicked;
            muteSwitch.CheckedChange -= MuteSwitch_CheckedChange;
        }

        private void updateUserStatus()
        {
            // The work is posted to the UI thread so the text view is only touched there. A
            // missing friend or an empty status shows the default dashboard message.
            RunOnUiThread(() => {
                var friend = viewModel.GetFriendDetails(friendId);
                if (friend != null && !string.IsNullOrEmpty(friend.UserStatusmessage))
                {
                    tvStatus.Text = friend.UserStatusmessage;
                }
                else
                {
                    tvStatus.Text = GetString(Resource.String.message_default_dashboard);
                }
            });
        } 

        #endregion
    }
}
