/*
 * Shows a group and passes the user's edits and member actions to GroupInfoViewModel, which does
 * the work and reports back through PropertyChanged. The group id and selection mode arrive
 * through the navigation service. They must be on the view model before the name is read from the
 * local store. ViewModel_PropertyChanged keeps the name box, Save button, member list and the
 * leave and delete labels in step with the view model, always on the UI thread. A new picture goes
 * through the system picker and then the crop page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// A group's details: its name (editable), picture (view, change, remove) and members. A tap
    /// on a member offers to message, call, view, make or remove as admin, or remove from the
    /// group; the user can add members, leave the group or delete it. Opened with [group id,
    /// selection mode].
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class GroupInfoActivity : BaseActivity
    {
        /// <summary>
        /// Request code that ties OnActivityResult to the picture picker.
        /// </summary>
        const int pickPictureId = 1;
        GroupInfoViewModel viewModel;
        TextListAdapter<Friend> adapter;
        EditText editGroupName;
        Button saveButton;
        ImageView ivProfilePic, ivPickImage, addUser;
        ListView membersListView;
        TextView tvLeaveGroup, tvDeleteGroup;

        protected override int LayoutResource => Resource.Layout.activity_group_info_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new GroupInfoViewModel();
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            // Without parameters, the view model keeps its default group id and mode.
            if (parameters != null)
            {
                viewModel.GroupId = parameters[0] as string;
                viewModel.Mode = (SelectionMode)parameters[1];
            }

            editGroupName = FindViewById<EditText>(Resource.Id.edit_groupname);
            saveButton = FindViewById<Button>(Resource.Id.btn_save);
            ivProfilePic = FindViewById<ImageView>(Resource.Id.iv_profilePic);
            ivPickImage = FindViewById<ImageView>(Resource.Id.iv_pickimage);
            addUser = FindViewById<ImageView>(Resource.Id.addUser);
            membersListView = FindViewById<ListView>(Resource.Id.firendsList);
            tvLeaveGroup = FindViewById<TextView>(Resource.Id.tv_leave_group);
            tvDeleteGroup = FindViewById<TextView>(Resource.Id.tv_delete_group);

            // The group is stored as a friend entry under its own id. A missing entry leaves the
            // box empty.
            editGroupName.Text = RealmDatabase.GetFriend(viewModel.GroupId, ActorSystemRefs.ActiveAccount)?.DisplayName;
            // Save follows the view model's check of the typed name against the group's name.
            viewModel.Title = editGroupName.Text;
            saveButton.Enabled = viewModel.SaveEnabled;
            // Hooked after the first fill, so loading the stored name does not count as an edit.
            editGroupName.TextChanged += (sender, e) => viewModel.EditGroupName = editGroupName.Text;
            // Each row's label is built when the row is drawn, asking the view model every time
            // whether that member is an admin. An admin's row reads "<name> (admin)".
            adapter = new TextListAdapter<Friend>(this, viewModel.GroupFriends, member => member.DisplayName + (viewModel.IsGroupAdmin(viewModel.GroupId, member.UserId) ? " (admin)" : ""));
            membersListView.Adapter = adapter;
            membersListView.ItemClick += MembersListView_ItemClick;
            saveButton.Click += (sender, e) => viewModel.EditGroupNameCommand.Execute(editGroupName.Text);
            ivProfilePic.Click += (sender, e) => viewModel.ProfileFullViewCommand.Execute(viewModel.GroupId);
            // A long press on the picture is what removes it.
            ivProfilePic.LongClick += (sender, e) => viewModel.ProfileRemoveViewCommand.Execute(viewModel.GroupId);
            ivPickImage.Click += IvPickImage_Click;
            addUser.Click += AddUser_Click;
            tvLeaveGroup.Click += (sender, e) => viewModel.LeaveFromGroupCommand.Execute(null);
            tvDeleteGroup.Click += (sender, e) => viewModel.DeleteGroupByAdminCommand.Execute(null);
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        /// <summary>
        /// The picked contacts come back to the view actor, which adds them as the mode says.
        /// </summary>
        private void AddUser_Click(object sender, EventArgs e)
        {
            // Set on every tap, replacing the mode the screen was opened with.
            viewModel.Mode = SelectionMode.AddGroupContacts;
            viewModel.AddFriendsToGroupCommand.Execute(null);
        }

        private void MembersListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var member = adapter[e.Position];
            // The user's own row opens no menu.
            if (member.UserId == ActorSystemRefs.ActiveAccount)
            {
                return;
            }
            // Each option's position is the index the switch below matches, so the array and the
            // cases must change together.
            var options = new[] { "Message", "Call", "View Profile", "Make or Remove Admin", "Remove from Group" };
            new Android.App.AlertDialog.Builder(this)
                .SetTitle(member.DisplayName)
                .SetItems(options, (senderAlert, args) =>
                {
                    switch (args.Which)
                    {
                        case 0:
                            viewModel.ChatUserCommand.Execute(member.UserId);
                            break;
                        case 1:
                            viewModel.CallUserCommand.Execute(member.UserId);
                            break;
                        case 2:
                            viewModel.ProfileFullViewCommand.Execute(member.UserId);
                            break;
                        case 3:
                            // These two commands take no argument and read the member from
                            // SelectedGroupParticipants, so the one-member list is set first.
                            viewModel.SelectedGroupParticipants = new List<Friend> { member };
                            viewModel.MakeorRemoveGroupAdminCommand.Execute(null);
                            break;
                        case 4:
                            viewModel.SelectedGroupParticipants = new List<Friend> { member };
                            viewModel.KickParticipantFromGroupCommand.Execute(null);
                            break;
                    }
                })
                .Create()
                .Show();
        }

        /// <summary>
        /// The picked picture is cut to the group's picture on the crop screen.
        /// </summary>
        private void IvPickImage_Click(object sender, EventArgs e)
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType("image/*");
            StartActivityForResult(intent, pickPictureId);
        }

        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == pickPictureId && resultCode == Result.Ok && data?.Data != null)
            {
                var path = Util.GetRealPath(this, data.Data);
                if (!string.IsNullOrEmpty(path))
                {
                    // The crop page receives the group id and the picked file's path, in that
                    // order.
                    ActorSystemRefs.Navigation.NavigateTo("CropImagePage", new object[] { viewModel.GroupId, path });
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes may be raised on other threads, but views must be touched on the UI thread.
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(GroupInfoViewModel.GroupFriends):
                        adapter.Items = viewModel.GroupFriends;
                        break;
                    case nameof(GroupInfoViewModel.NewGroupName):
                        viewModel.Title = viewModel.NewGroupName;
                        // Setting the text also raises TextChanged, so EditGroupName follows the
                        // new name as well.
                        editGroupName.Text = viewModel.NewGroupName;
                        break;
                    case GroupInfoViewModel.SaveEnabledPropertyName:
                        saveButton.Enabled = viewModel.SaveEnabled;
                        break;
                    case nameof(GroupInfoViewModel.IsDeleteEnabled):
                        // Leave and delete are always enabled or disabled together.
                        tvLeaveGroup.Enabled = viewModel.IsDeleteEnabled;
                        tvDeleteGroup.Enabled = viewModel.IsDeleteEnabled;
                        break;
                }
            });
        }

        /// <summary>
        /// The picture is read again on each return, so a changed or removed one shows.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // With no stored thumbnail the default picture is shown, which also clears a picture
            // that was just removed.
            var profileImage = Util.GetProfileThumbnail(viewModel.GroupId);
            if (profileImage != null)
            {
                ivProfilePic.SetImageBitmap(profileImage);
            }
            else
            {
                ivProfilePic.SetImageResource(Resource.Drawable.profile_default_pic);
            }
            viewModel.OnAppearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Paired with the OnAppearing call in OnResume.
            viewModel.OnDisappearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The handler stays hooked while the screen is stopped and is dropped only here.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
