/*
 * Shows a contact picker that lets the user choose one or more friends to start a chat or voice
 * call, build a group or broadcast, forward a message, share content, add group members or start a
 * group call. OnCreate reads the caller's navigation parameters, builds a FriendsViewModel from
 * them and binds it to a RecyclerView through FriendsAdapter. The list switches to
 * ForwardFriendsAdapter once the view model reports ForwardFriendsList. Each tap toggles a friend
 * through the view model's select and deselect commands, and the done menu item appears only while
 * CheckDoneEnabled allows it. Done either sends the selection at once or first asks for a name
 * through Util's edit dialog, whose EditYesButtonClicked event brings the name back. Results
 * return as PropertyChanged events, which are subscribed in OnResume and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using SearchView = Android.Support.V7.Widget.SearchView;
using Android.Text;
using Android.Views;
using Android.Widget;

using Landatro.CSuite.Core;
using Landatro.CSuite.Droid.Adapters;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

using GalaSoft.MvvmLight;

using Akka.Actor;
using Com.Syncfusion.Sfbusyindicator;
using Com.Syncfusion.Sfbusyindicator.Enums;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Orientation and screen-size changes are handled without recreating the activity, so the
    /// selection state in the fields survives a rotation. SingleTask keeps at most one instance of
    /// this screen in its task.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class FriendsActivity : BaseActivity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        private FriendsViewModel viewModel;
        public RecyclerView mRecyclerView;
        private FriendsAdapter friendsAdapter;
        private ForwardFriendsAdapter forwardFriendsAdapter;
        private IMenuItem searchMenuItem;
        private IMenuItem createItem;
        private IMenu menu;
        private TextView _friendsCount;
        /// <summary>
        /// Actor reference taken from navigation parameter 0 and handed to the view model. It stays
        /// null when no parameters arrive.
        /// </summary>
        private IActorRef parent;
        /// <summary>
        /// Local copy of the selection mode, read in the deselect rules and in the name-dialog
        /// handler. Other code reads viewModel.SelectionMode, which OnCreate sets to the same
        /// value.
        /// </summary>
        private SelectionMode mode;
        private RelativeLayout main_layout;
        /// <summary>
        /// Replaced by the caller's collection in GroupCall mode. In every other mode the empty
        /// collection is passed to the view model.
        /// </summary>
        public ObservableCollection<Friend> groupMembers = new ObservableCollection<Friend>();
        /// <summary>
        /// Set only in StartChat and AddGroupContacts modes and null otherwise. Friends in it
        /// cannot be deselected.
        /// </summary>
        private List<Friend> existingFriendList;

        /// <summary>
        /// Created hidden in ShowBusyIndicator. It is shown only while a group or broadcast is
        /// being created, after a name has been entered.
        /// </summary>
        private SfBusyIndicator busyIndicator;

        /// <summary>
        /// The layout must contain the toolbar, rvguest_users and main_layout ids that OnCreate
        /// looks up.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.MultipleMemberSelectionLayout;

        /// <summary>
        /// Android creates the activity through this parameterless constructor when it is launched
        /// from an intent, so the view model is built later in OnCreate.
        /// </summary>
        public FriendsActivity()
        { }

        public FriendsActivity(IActorRef parent, bool multiSelect = false, bool groupSelect = true)
        {
            // OnCreate builds a fresh view model, so one created here does not survive into a
            // launched activity.
            viewModel = new FriendsViewModel(parent, multiSelect, groupSelect);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // FLAG_SECURE blocks screenshots and shows the window blank in the recent-apps list
            // and on non-secure displays.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            // The parameters are an object array: index 0 is an actor reference and may be null,
            // index 1 is the SelectionMode, and index 2 is a mode-specific list. Without
            // parameters, parent stays null and mode keeps the enum's default value.
            object[] parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                if((SelectionMode)parameters[1] == SelectionMode.StartChat || (SelectionMode)parameters[1] == SelectionMode.AddGroupContacts)
                {
                    // In StartChat mode these are the people already in the chat, in
                    // AddGroupContacts the group's members. Further down they cannot be deselected.
                    existingFriendList = parameters[2] as List<Friend>;
                    // The as-cast leaves parent null when index 0 holds some other type.
                    if (parameters[0] != null)
                        parent = parameters[0] as IActorRef;
                    mode = (SelectionMode)parameters[1];
                }
                else if ((SelectionMode)parameters[1] == SelectionMode.GroupCall)
                {
                    // Index 2 must be an ObservableCollection<Friend> here. Any other type makes
                    // the as-cast yield null, and that null is then handed to the view model.
                    groupMembers = parameters[2] as ObservableCollection<Friend>;

                    if (parameters[0] != null)
                        parent = parameters[0] as IActorRef;
                    mode = SelectionMode.GroupCall;
                }
                else
                { 
                    // The remaining modes use only indexes 0 and 1. An index 0 that is null or of
                    // another type leaves parent null.
                    parent = parameters[0] as IActorRef;
                    mode = (SelectionMode)parameters[1];
                }

            }
            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // The default title is hidden because a custom header view with its own title and
            // count replaces it further down.
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The view model is always built with multiSelect false and groupSelect true. Its
            // behaviour per mode comes from the lists and mode copied onto it in the next three
            // lines.
            viewModel = new FriendsViewModel(parent, false, true);
            viewModel.ExistedFriendList = existingFriendList;
            viewModel.GroupMembersList = groupMembers;
            viewModel.SelectionMode = mode;

            mRecyclerView = FindViewById<RecyclerView>(Resource.Id.rvguest_users);
            LinearLayoutManager lm = new LinearLayoutManager(this);
            mRecyclerView.SetLayoutManager(lm);
            friendsAdapter = new FriendsAdapter(this, viewModel);
            // HasFixedSize tells RecyclerView that item changes never resize the list itself. The
            // cache of 20 keeps that many off-screen rows bound, so scrolling back does not rebind
            // them.
            mRecyclerView.HasFixedSize = true;
            mRecyclerView.SetItemViewCacheSize(20);
            mRecyclerView.DrawingCacheEnabled = true;
            mRecyclerView.DrawingCacheQuality = Android.Views.DrawingCacheQuality.High;
            mRecyclerView.SetAdapter(friendsAdapter);

            LayoutInflater mInflater = LayoutInflater.From(this);
            // The header is inflated without a root. Its header_status text later shows the
            // contact count from the PropertyChanged handler.
            View mCustomView = mInflater.Inflate(Resource.Layout.HeaderNameEditTextLayout, null);
            TextView title = mCustomView.FindViewById<TextView>(Resource.Id.header_name);
            _friendsCount = mCustomView.FindViewById<TextView>(Resource.Id.header_status);
            SupportActionBar.CustomView = mCustomView;
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            // These two modes act on a single tap, so the title is singular. All other modes allow
            // multiple selection.
            if (viewModel.SelectionMode == SelectionMode.StartSecureChat || viewModel.SelectionMode == SelectionMode.StartVoipCall)
            {
                title.Text = "Select Contact";
            }
            else
            {
                title.Text = "Select Contacts";
            }
            // This handler belongs to the first adapter only. The forward adapter gets its own
            // handler when ForwardFriendsList arrives.
            friendsAdapter.ItemClick += friendsAdapter_ItemClick;
            main_layout = FindViewById<RelativeLayout>(Resource.Id.main_layout);
            // The indicator is added to the layout now, hidden, so later code only has to toggle
            // its visibility and IsBusy.
            ShowBusyIndicator(main_layout);
            // AppPermissions is given this activity before any permission check in the tap
            // handlers can run.
            AppPermissions.Activity = this;
        }

        /// <summary>
        /// Builds the indicator with its colours, size and animation, then adds it to main_layout
        /// hidden and not busy. Util_EditYesButtonClicked shows it, and the Response handler hides
        /// it again on failure.
        /// </summary>
        private void ShowBusyIndicator(RelativeLayout main_layout)
        {
            busyIndicator = new SfBusyIndicator(this);
            busyIndicator.SetBackgroundColor(Resources.GetColor(Resource.Color.black_logout_color));
            busyIndicator.TextColor = Resources.GetColor(Resource.Color.ic_deselected_blue);
            busyIndicator.TextSize = 18;
            busyIndicator.ViewBoxWidth = 40;
            busyIndicator.ViewBoxHeight = 40;
            busyIndicator.IsBusy = false;
            busyIndicator.Visibility = ViewStates.Gone;
            busyIndicator.AnimationType = AnimationTypes.MaterialCircle;
            main_layout.AddView(busyIndicator);
        }

        /// <summary>
        /// Request codes 3 and 6 must match the codes used by AppPermissions when it asks.
        /// An empty result, as on a cancelled request, is ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            switch (requestCode)
            {
                // A microphone grant marks chat audio as allowed, asks the AccountManager actor to
                // set up VoIP, and then goes straight on to request the telephone permission, so
                // the two requests run in a chain.
                case 3: //Microphone
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        SharedUtils.IsAudioPermissionEnabled = true; //For Chat Audio
                        ActorSystemRefs.AccountManager.Tell(InitializeVoipActor.Instance);
                        AppPermissions.CheckCallPhonePermission(main_layout, "Telephone");
                    }
                    else if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Denied)
                    {
                        // ShouldShowRequestPermissionRationale returns false once the user has
                        // chosen not to be asked again, when no system prompt would appear. In
                        // that case an explanatory dialog is shown; otherwise the permission is
                        // requested again.
                        var shouldShowRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!shouldShowRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog(" Microphone permission is mandatory to use VOIP calls. allow essential access to your microphone.", "MicroPhone");
                        }
                        else
                            AppPermissions.CheckAudioPermission(main_layout, "MicroPhone");
                    }
                    break;

                case 6: //Telephone
                    // A telephone grant needs no action, so only a denial is handled, with the
                    // same rationale logic as the microphone case.
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Denied)
                    {
                        var shouldShowRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!shouldShowRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog("Telephone permission is required to handle GSM call during VOIP call. Allow essential access to your Telephone permission." +
                                "Please open settings, go to permissions and allow the Telephone permission.", "CallPhone");
                        }
                        else
                            AppPermissions.CheckCallPhonePermission(main_layout, "CallPhone");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles taps in the forward list with the same toggle rules as friendsAdapter_ItemClick,
        /// but for fewer modes and without the ten-member limit. Taps in modes not listed here do
        /// nothing.
        /// </summary>
        private void forwardFriendsAdapter_ItemClick(object sender, ForwardFriendsAdapter.ItemClickEventArgs e)
        {
            // The adapter maps the tapped IndexPath back to a Friend. A null item ends the handler
            // with no change.
            Friend item = forwardFriendsAdapter.GetItem(e.IndexPath);
            if (item != null)
            {
                // The view model's commands take only the user id and friend type, so they are
                // copied into this small record.
                SelectedFriendInfo selectedFriend = new SelectedFriendInfo(item.UserId, item.FriendType);

                switch (viewModel.SelectionMode)
                {
                    case SelectionMode.StartSecureChat:
                        {
                            viewModel.StartConversationCommand.Execute(selectedFriend);
                            break;
                        }
                    case SelectionMode.StartVoipCall:
                        {
                            // A voice call needs RECORD_AUDIO. When it is missing, only the
                            // permission request starts and the tap is dropped, so the user must
                            // tap again after granting it.
                            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) != Android.Content.PM.Permission.Granted)
                            {
                                AppPermissions.CheckAudioPermission(main_layout, "MicroPhone");
                                break;
                            }

                            viewModel.StartVoiceCallCommand.Execute(selectedFriend);
                            break;
                        }
                    case SelectionMode.Broadcast:
                    case SelectionMode.CreateGroup:
                    case SelectionMode.ForwardMessage:
                    case SelectionMode.GroupAudioCall:
                    case SelectionMode.StartChat:
                        {
                            if (item != null)
                            {
                                // Selection is toggled both on the Friend itself, which the row
                                // rendering reads, and in the view model's selected list through
                                // the commands. The two must stay in step.
                                if (!item.IsSelected)
                                {
                                    item.IsSelected = true;
                                    viewModel.SelectFriendCommand.Execute(selectedFriend);
                                }
                                else
                                {
                                    // In StartChat mode, a friend listed in ExistedFriendList
                                    // stays selected. If that list is null, no friend can be
                                    // deselected in this mode. Contains uses Friend's own
                                    // equality.
                                    if (mode == SelectionMode.StartChat)
                                    {
                                        if (viewModel.ExistedFriendList != null)
                                        {
                                            if (!viewModel.ExistedFriendList.Contains(item))
                                            {
                                                item.IsSelected = false;
                                                viewModel.DeselectFriendCommand.Execute(selectedFriend);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        item.IsSelected = false;
                                        viewModel.DeselectFriendCommand.Execute(selectedFriend);
                                    }
                                }
                            }
                            // After any toggle, the done item's visibility is recomputed and the
                            // whole list is redrawn to show the new check states.
                            GetDoneButtonEnableState();
                            forwardFriendsAdapter.NotifyDataSetChanged();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Applies view-model changes inside RunOnUiThread, so the views are touched only on the UI
        /// thread, whichever thread raised the event.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case "FriendsList":
                        {
                            // The header shows the plain list size. For example, a list of 42
                            // friends gives "42 contacts".
                            _friendsCount.Text = viewModel.FriendsList.Count().ToString() + " contacts";
                            break;
                        }
                    case "Response":
                        {
                            // Errors.None means the request succeeded. In CreateGroup mode, the
                            // indicator title changes and GroupCreatedResponse receives the stored
                            // creation details before the screen closes.
                            if (viewModel.Response == Core.Requests.Errors.None)
                            {
                                if (viewModel.SelectionMode == SelectionMode.CreateGroup)
                                {
                                    busyIndicator.Title = Resources.GetString(Resource.String.AddingMemberToGroup);
                                    viewModel.GroupCreatedResponse(viewModel.GroupCreationDetails);
                                }
                                RunOnUiThread(() =>
                                {
                                    Finish();
                                });
                            }
                            else
                            {
                                // A failed group creation hides the indicator, shows a toast and
                                // reopens the name dialog. Because the yes handler is still
                                // subscribed from OnOptionsItemSelected, entering a new name sends
                                // the request again.
                                if (viewModel.SelectionMode == SelectionMode.CreateGroup)
                                {
                                    busyIndicator.Visibility = ViewStates.Gone;
                                    busyIndicator.IsBusy = false;
                                    Toast.MakeText(this, this.GetString(Resource.String.create_group_failed), ToastLength.Long).Show();
                                    Util.ShowEditAlertBox(this, this.GetString(Resource.String.enter_group_name), this.GetString(Resource.String.group_name_hint), this.GetString(Resource.String.enter_group_name), InputTypes.ClassText,
                                         "Create", "Cancel", true, "", false, false);
                                }
                                else
                                {
                                    // Any other failed request only hides the indicator and shows
                                    // the same create_group_failed message.
                                    busyIndicator.Visibility = ViewStates.Gone;
                                    busyIndicator.IsBusy = false;
                                    Toast.MakeText(this, this.GetString(Resource.String.create_group_failed), ToastLength.Long).Show();
                                }

                            }
                            break;
                        }
                    case "ForwardFriendsList":
                        {
                            // The forward list is read as at least two key/value entries, and the
                            // counts of the first two values are added before the text is
                            // appended. For example, counts of 3 and 5 give "8 contacts", not "35
                            // contacts", because the two integers are summed first.
                            var objs = viewModel.ForwardFriendsList.ToArray();
                            _friendsCount.Text = objs[0].Value.Count() + objs[1].Value.Count() + " contacts";
                            if(viewModel.ForwardFriendsList.Count > 0)
                            {
                                // A new adapter replaces whatever the RecyclerView showed before,
                                // including the original friendsAdapter, each time this property
                                // changes.
                                forwardFriendsAdapter = new ForwardFriendsAdapter(this, viewModel);
                                mRecyclerView.SetAdapter(forwardFriendsAdapter);
                                // The handler is attached to each newly created forward adapter.
                                forwardFriendsAdapter.ItemClick += forwardFriendsAdapter_ItemClick;
                            }
                            break;
                        }
                }

            });
        }
        /// <summary>
        /// The int argument is the position in the adapter's DisplayItems, which is the filtered
        /// list on screen, and the entry there is cast to Friend.
        /// </summary>
        private void friendsAdapter_ItemClick(object sender, int e)
        {
            Friend item = (Friend)friendsAdapter._dataSource.DisplayItems[e];
            if (item != null)
            {
                SelectedFriendInfo selectedFriend = new SelectedFriendInfo(item.UserId, item.FriendType);
                switch (viewModel.SelectionMode)
                {
                    case SelectionMode.StartSecureChat:
                        {
                            viewModel.StartConversationCommand.Execute(selectedFriend);
                            break;
                        }
                    case SelectionMode.StartVoipCall:
                        {
                            // As in the forward handler, a missing microphone permission starts
                            // the request and drops this tap.
                            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.RecordAudio) != Android.Content.PM.Permission.Granted)
                            {
                                AppPermissions.CheckAudioPermission(main_layout, "MicroPhone");
                                break;
                            }
                            viewModel.StartVoiceCallCommand.Execute(selectedFriend);
                            break;
                        }
                    case SelectionMode.Broadcast:
                    case SelectionMode.CreateGroup:
                    case SelectionMode.ForwardMessage:
                    case SelectionMode.GroupAudioCall:
                    case SelectionMode.GroupCall:
                    case SelectionMode.StartChat:
                    case SelectionMode.ShareContentContact:
                    case SelectionMode.AddGroupContacts:
                        {
                            if (item != null)
                            {
                                if (!item.IsSelected)
                                {
                                    // Group calls allow at most 10 selected friends. With 10
                                    // already chosen, an 11th tap shows an alert and changes
                                    // nothing, while deselecting is never limited.
                                    if (viewModel.SelectionMode == SelectionMode.GroupCall || viewModel.SelectionMode == SelectionMode.GroupAudioCall)
                                    {
                                        if (viewModel.SelectedFriendInfoList != null && viewModel.SelectedFriendInfoList.Count >= 10)
                                        {
                                            Util.DisplayAlertDialog(this, GetString(Resource.String.group_max_allowed_members), true, GetString(Resource.String.ok), GetString(Resource.String.error));
                                        }
                                        else
                                        {
                                            item.IsSelected = true;
                                            viewModel.SelectFriendCommand.Execute(selectedFriend);
                                        }
                                    }
                                    else
                                    {
                                        item.IsSelected = true;
                                        viewModel.SelectFriendCommand.Execute(selectedFriend);
                                    }
                                }
                                else
                                {
                                    // Here both StartChat and AddGroupContacts protect the friends
                                    // in ExistedFriendList from being deselected. A null list
                                    // blocks every deselection in these two modes.
                                    if (mode == SelectionMode.StartChat || mode == SelectionMode.AddGroupContacts)
                                    {
                                        if (viewModel.ExistedFriendList != null)
                                        {
                                            if (!viewModel.ExistedFriendList.Contains(item))
                                            {
                                                item.IsSelected = false;
                                                viewModel.DeselectFriendCommand.Execute(selectedFriend);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        item.IsSelected = false;
                                        viewModel.DeselectFriendCommand.Execute(selectedFriend);
                                    }


                                }
                            }
                            // As in the forward handler, the done item and the list are refreshed
                            // after each toggle.
                            GetDoneButtonEnableState();
                            friendsAdapter.NotifyDataSetChanged();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Shows the done item only when the view model reports that the current selection is
        /// enough for the mode. It relies on menu having been stored by OnCreateOptionsMenu.
        /// </summary>
        private void GetDoneButtonEnableState()
        {
            if (viewModel != null)
            {
                bool state = viewModel.CheckDoneEnabled(viewModel.SelectionMode);
                if (state)
                    menu.FindItem(Resource.Id.action_done).SetVisible(true);
                else
                    menu.FindItem(Resource.Id.action_done).SetVisible(false);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The menu is kept so that GetDoneButtonEnableState can later show or hide the done
            // item.
            this.menu = menu;
            bool isForwardOptionSelected = false;
            MenuInflater.Inflate(Resource.Menu.settings, menu);
            searchMenuItem = menu.FindItem(Resource.Id.action_search);
            createItem = menu.FindItem(Resource.Id.action_done);
            // The done item's icon and title depend on the mode: FORWARD, CALL, DONE, or CREATE
            // for every other mode.
            if (viewModel.SelectionMode == SelectionMode.ForwardMessage)
            {
                createItem.SetIcon(Resource.Drawable.Blue_Send_Tick);
                createItem.SetTitle("FORWARD");
                isForwardOptionSelected = true;
            }
            else if (viewModel.SelectionMode == SelectionMode.GroupAudioCall || viewModel.SelectionMode == SelectionMode.GroupCall)
            {
                createItem.SetTitle("CALL");
            }
            else if(viewModel.SelectionMode == SelectionMode.StartChat)
            {
                createItem.SetTitle("DONE");
            }
            else
            {
                createItem.SetTitle("CREATE");
            }
            // The done item starts hidden and appears only after a tap makes CheckDoneEnabled
            // true.
            this.menu.FindItem(Resource.Id.action_done).SetVisible(false);

            View view = MenuItemCompat.GetActionView(searchMenuItem);
            // The search item's action view is cast to the support-library SearchView. If the cast
            // gives null, no filtering is wired up.
            SearchView _searchView = view.JavaCast<SearchView>();
            if (_searchView != null)
            {
                _searchView.QueryTextChange += (s, e) =>
                {
                    // In forward mode the filter goes to forwardFriendsAdapter, which stays null
                    // until ForwardFriendsList arrives, so text typed before then filters nothing.
                    if(isForwardOptionSelected)
                    {
                        if(forwardFriendsAdapter != null)
                        {
                            forwardFriendsAdapter.Filter = _searchView.Query.Trim();
                        }
                    }
                    else
                    {
                        if (friendsAdapter != null)
                        {
                            friendsAdapter.Filter = _searchView.Query.Trim();
                        }
                    }
                };

                _searchView.QueryTextSubmit +=
                    (s, e) =>
                    {
                        // Submit is consumed, because filtering already happens on every text
                        // change and no other search action is wanted.
                        e.Handled = true;
                    };
            }
            return base.OnCreateOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // The toolbar's up arrow behaves like the back button.
                    OnBackPressed();
                    return true;

                case Resource.Id.action_done:
                    {
                        switch (viewModel.SelectionMode)
                        {
                            case SelectionMode.CreateGroup:
                                // Group and broadcast creation need a name first, so done only
                                // opens the dialog. The request is sent later by
                                // Util_EditYesButtonClicked.
                                Util.ShowEditAlertBox(this, GetString(Resource.String.enter_group_name), "", GetString(Resource.String.enter_group_name), InputTypes.ClassText, GetString(Resource.String.create), GetString(Resource.String.cancel), true, "", false, false);
                                break;
                            case SelectionMode.Broadcast:
                                Util.ShowEditAlertBox(this, GetString(Resource.String.BroadCast_Prompt), "", GetString(Resource.String.BroadCast_Prompt), InputTypes.ClassText, GetString(Resource.String.create), GetString(Resource.String.cancel), true, "", false, false);
                                break;
                            case SelectionMode.ForwardMessage:
                                // Forwarding needs at least one recipient. Otherwise a toast is
                                // shown and the screen stays open.
                                if (viewModel.SelectedFriendInfoList.Count > 0)
                                {
                                    SelectedFriends ack = new SelectedFriends(viewModel.SelectedFriendInfoList, viewModel.SelectionMode, "");
                                    viewModel.SelectionDoneCommand.Execute(ack);
                                    // With exactly one recipient, that chat opens as well. The
                                    // screen closes either way.
                                    if (viewModel.SelectedFriendInfoList.Count == 1)
                                    {
                                       foreach (SelectedFriendInfo friend in viewModel.SelectedFriendInfoList)
                                       {
                                            viewModel.ForwardMsgChatConversationCommand.Execute(friend.FriendId);
                                       }
                                    }
                                    Finish();
                                }
                                else
                                {
                                    Toast.MakeText(this, GetString(Resource.String.NoFriendsSelected), ToastLength.Short).Show();
                                }
                                break;
                            case SelectionMode.StartChat:
                            case SelectionMode.ShareContentContact:
                            case SelectionMode.AddGroupContacts:
                                // These modes send the selection and close immediately, or show a
                                // toast when nothing is selected.
                                if (viewModel.SelectedFriendInfoList.Count > 0)
                                {
                                    SelectedFriends ack = new SelectedFriends(viewModel.SelectedFriendInfoList, viewModel.SelectionMode, "");
                                    viewModel.SelectionDoneCommand.Execute(ack);
                                    Finish();
                                }
                                else
                                {
                                    Toast.MakeText(this, GetString(Resource.String.NoFriendsSelected), ToastLength.Short).Show();
                                }
                                break;

                            case SelectionMode.GroupAudioCall:
                            case SelectionMode.GroupCall:
                                {
                                    // A group call is sent only while the network is available,
                                    // and the screen is not closed here.
                                    if (Util.IsNetworkAvailable)
                                    {
                                        SelectedFriends ack = new SelectedFriends(viewModel.SelectedFriendInfoList,
                                                                                  viewModel.SelectionMode,
                                                                                  "");
                                        viewModel.SelectionDoneCommand.Execute(ack);
                                    }
                                    else
                                    {
                                        Toast.MakeText(this, GetString(Resource.String.NoInternet), ToastLength.Short).Show();
                                    }
                                    break;
                                }
                        }
                        // The handler is removed and then added, so repeated taps on done leave
                        // exactly one subscription. The event is reached through the Util type
                        // rather than this instance, which is why OnDestroy removes the handler as
                        // well.
                        if (viewModel.SelectionMode == SelectionMode.Broadcast || viewModel.SelectionMode == SelectionMode.CreateGroup)
                        {
                            Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
                            Util.EditYesButtonClicked += Util_EditYesButtonClicked;
                        }

                    }
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Receives the name entered in the dialog. An empty or null name only shows a toast,
        /// chosen by the local mode. Otherwise, if the network is available, it shows the busy
        /// indicator and sends the selection with the name as the third value. The outcome returns
        /// through the Response property.
        /// </summary>
        private void Util_EditYesButtonClicked(string result)
        {
            if (string.IsNullOrEmpty(result))
            {
                if (mode == SelectionMode.CreateGroup)
                {
                    Toast.MakeText(this, GetString(Resource.String.give_group_name), ToastLength.Short).Show();
                }
                else
                {
                    Toast.MakeText(this, GetString(Resource.String.give_BroadCast_Name), ToastLength.Short).Show();
                }
            }
            else
            {
                if (Util.IsNetworkAvailable)
                {
                    busyIndicator.Visibility = ViewStates.Visible;
                    busyIndicator.IsBusy = true;

                    if (viewModel.SelectionMode == SelectionMode.CreateGroup)
                    {
                        busyIndicator.Title = GetString(Resource.String.creating_group);
                    }
                    else if (viewModel.SelectionMode == SelectionMode.Broadcast)
                    {
                        busyIndicator.Title = GetString(Resource.String.creating_broadcast);
                    }
                    SelectedFriends ack = new SelectedFriends(viewModel.SelectedFriendInfoList,
                                                                viewModel.SelectionMode,
                                                                result);
                    viewModel.SelectionDoneCommand.Execute(ack);
                }
                else
                {
                    // Without a network connection, the indicator is kept hidden and nothing is
                    // sent.
                    busyIndicator.Visibility = ViewStates.Gone;
                    busyIndicator.IsBusy = false;
                    Toast.MakeText(this, GetString(Resource.String.NoInternet), ToastLength.Short).Show();
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (viewModel != null)
            {
                // The handler is removed and then added on each resume, so repeated resume
                // cycles never attach it twice.
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.PropertyChanged += ViewModelPropertyChanged;
                // OnAppearing runs after the handler is attached, so any property change it raises
                // reaches this screen.
                viewModel.OnAppearing();
            }

            // Expanding and then at once collapsing the search item on each resume leaves the
            // search view closed when the screen reappears.
            if (searchMenuItem != null && MenuItemCompat.ExpandActionView(searchMenuItem))
            {
                MenuItemCompat.CollapseActionView(searchMenuItem);
            }
        }

        protected override void OnDestroy()
        {
            if (viewModel != null)
            {
                // The handler is removed before OnDisappearing and OnClose run, so any property
                // change raised while closing does not touch views that are being destroyed.
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.OnDisappearing();
                viewModel.OnClose();
            }

            // The dialog's yes handler is removed here too, because the event is reached through
            // the Util type and would otherwise keep calling into this destroyed activity.
            Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
            base.OnDestroy();
        }
    }
}
