/*
 * Hosts the main dashboard screen: a four-tab pager (recents, calls, files, notes), a radial
 * action menu for starting chats, calls, groups, folders and notes, and an account switcher nested
 * in that menu. OnCreate builds the pager, toolbar and first menu, handles shared-content and call
 * arguments from the launching intent, and subscribes to network state changes. Each tab change,
 * or a folder click reported by Util, throws away the radial menu and rebuilds it with that tab's
 * actions. Account entries in the menu are tied to strAccs by view Id, which the click handlers
 * use to switch or delete accounts. OnResume/OnStop pair the view-model appearing/disappearing
 * calls and the folder-click subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Landatro.CSuite.SharedClient.ViewModels;
using Landatro.CSuite.Droid.Helpers;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Android.Support.V4.App;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using GalaSoft.MvvmLight;
using Landatro.CSuite.SharedClient.Messages;
using Akka.Actor;
using Newtonsoft.Json;
using ME.Leolin.Shortcutbadger;
using System.ComponentModel;
using Landatro.CSuite.Droid.Services;
using Syncfusion.SfRadialMenu.Android;
using Android.Support.V4.Content;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled here, so rotating does not
    /// recreate the activity. SingleTop means a new intent for an already-top instance arrives in
    /// OnNewIntent instead of OnCreate.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class DashbaordActivity : BaseActivity
    {
        string[] filterTypes = new string[] { "People", "Groups", "Favorites" };
        string[] recentfilterTypes = new string[] { "All", "Groups" };

        MyPagerAdapter adapter;
        ViewPager pager;
        RecentsFragment _recentsFragment;
        FilesFragment _filesFragment;
        NotesFragment _notesFragment;
        CallLogFragment _callsFragment;
        TabLayout headerTabLayout;
        Toolbar toolbar;

        /// <summary>
        /// Position of the last selected pager page, set in Pager_PageSelected and read by
        /// OnBackPressed to give the files tab its own back handling.
        /// </summary>
        int check;

        /// <summary>
        /// Tab titles in pager order. MyPagerAdapter takes its page count from this array's length,
        /// so it must match the number of fragments built in GetFragments.
        /// </summary>
        public static readonly string[] Content = new string[] {
        "RECENT",
        "Calls",
        "FILES",
        "NOTES",
    };

        DashboardViewModel viewModel;
        ImageView dashboardOverlay;
        /// <summary>
        /// Intent extra key whose value is a JSON-serialized VoiceCallNavArgs, read in OnCreate and
        /// OnNewIntent.
        /// </summary>
        public const string VoiceCallArgs = "VoiceCallArgs";
        public const string CallTypeParam = "CallTypeParam";

        IMenuItem conferenceCallMenuItem;

        SfRadialMenu radialMenu;
        TextView titleView;
        AccountSettings settings;
        FrameLayout radialFrame;
        FrameLayout rootLayout;
        /// <summary>
        /// Call arguments taken from the latest intent and consumed by NavigateToCallScreen.
        /// </summary>
        VoiceCallNavArgs callNavArgs;
        MessageDialog messageDialog;
        ImageView imgserverAuth;
        /// <summary>
        /// Entries behind the account items of the radial menu. Each account ImageView's Id is its
        /// index here, so the click handlers resolve the tapped account as strAccs[view.Id].
        /// Rebuilt on every GetRadialMenuContent call.
        /// </summary>
        List<string> strAccs;
        ImageView imgNewChat;
        AppSettings appSettings;
        /// <summary>
        /// Account chosen in the switch dialog, kept in a field so the dialog's Yes callback can
        /// read it later.
        /// </summary>
        string selectedAccountId;

        #region Constructor
        protected override int LayoutResource => Resource.Layout.activity_dashboard;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The Secure window flag makes Android block screenshots of this window and keep its
            // content off non-secure displays.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            messageDialog = new MessageDialog();
            viewModel = new DashboardViewModel();
            SharedUtils.CreateDirectories();

            // Folder paths are rooted at the active account id, e.g. account "acc1" gives "/acc1".
            // OnBackPressed on the files tab treats an empty location as the root.
            SharedUtils.CurrentFolderLocation = "/" + ActorSystemRefs.ActiveAccount;

            // When the activity was opened to share content, the navigation parameter is an object
            // array: index 0 holds the MessageType and index 1 the shared text. The viewmodel
            // stores both and the friends page opens in share-contact mode so a recipient can be
            // picked.
            var navArgs = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);

            if (navArgs != null)
            {
                var messageType = (MessageType)navArgs[0];
                var str = navArgs[1] as string;
                viewModel.SharedContentMsgType = messageType;
                viewModel.SharedContent = str;
                ActorSystemRefs.FileInfo = new FileInfo();
                ActorSystemRefs.Navigation.NavigateTo("FriendsPage", new object[]
                {
                    viewModel.Actor, SelectionMode.ShareContentContact,
                }, NavigationType.None);
            }

            // The fragments are created before GetFragments so the list holds these instances. The
            // back and filter handlers call the same instances directly.
            _filesFragment = new FilesFragment();
            _notesFragment = new NotesFragment();
            _recentsFragment = new RecentsFragment();
            _callsFragment = new CallLogFragment();
            headerTabLayout = FindViewById<TabLayout>(Resource.Id.header_tab_layout);
            var fragments = GetFragments();
            toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            dashboardOverlay = FindViewById<ImageView>(Resource.Id.dashboardOverlay);
            LayoutInflater inflator = LayoutInflater.From(this);
            // The custom toolbar content is inflated into the toolbar so the title, auth status
            // icon and new-chat button sit inside the action bar.
            View v = inflator.Inflate(Resource.Layout.dasboard_navigation, null);
            toolbar.AddView(v);

            imgNewChat = v.FindViewById<ImageView>(Resource.Id.imgNewChat);
            titleView = v.FindViewById<TextView>(Resource.Id.accountNameTitle);
            imgserverAuth = v.FindViewById<ImageView>(Resource.Id.ImgServerAuthStatus);
            // Removing before adding leaves exactly one subscription even if this code runs again
            // for the same view.
            imgNewChat.Click -= ImgNewChat_Click;
            imgNewChat.Click += ImgNewChat_Click;

            adapter = new MyPagerAdapter(SupportFragmentManager, fragments);
            pager = FindViewById<ViewPager>(Resource.Id.viewpager);
            pager.Adapter = adapter;
            try
            {
                // Binds the tabs to the pager so tab titles come from
                // MyPagerAdapter.GetPageTitleFormatted. Any exception here is swallowed and the
                // activity still loads.
                headerTabLayout.SetupWithViewPager(pager);
            }
            catch (Exception ex)
            {

            }

            rootLayout = FindViewById<FrameLayout>(Resource.Id.rootLayout);

            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            pager.PageSelected += Pager_PageSelected;

            // Initial radial menu, matching the recents tab shown first. The same six actions are
            // rebuilt in Pager_PageSelected for pages 0 and 1. Every set starts with "Accounts"
            // because GetRadialMenuContent nests the account items under Items[0].
            string[] values = new string[]
            {
                "Accounts",
                "New Chat",
                "New Call",
                "New Group",
                "New BroadCast",
                "New Conference"
            };
            int[] icons = new int[]
            {
                Resource.Drawable.RM_Accounts,
                Resource.Drawable.RM_Chat_New,
                Resource.Drawable.RM_Call_New,
                Resource.Drawable.RM_Group_New,
                Resource.Drawable.RM_BroadCast_New,
                Resource.Drawable.RM_Conference_New
            };

            rootLayout.AddView(GetRadialMenuContent(this, values, icons));

            // On Android 6.0 (API 23) and later, this opens the system dialog asking to exempt the
            // app from battery optimization. It runs on every OnCreate, and a device without that
            // settings screen throws ActivityNotFoundException, which is caught and ignored.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                try
                {
                    var intent = new Intent();
                    var packageName = PackageName;
                    var pm = (PowerManager)GetSystemService(PowerService);
                    intent.SetAction(Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations);
                    intent.SetData(Android.Net.Uri.Parse("package:" + packageName));
                    StartActivity(intent);
                }
                catch (ActivityNotFoundException ex)
                {
                }
            }

            // The event is static, so it outlives this activity. The handler is removed in
            // OnDestroy, so no old instance stays attached when the activity is created again.
            LandatroBackgroundService.NetworkConnectionStateChanged -= NetworkConnectionStateChanged;
            LandatroBackgroundService.NetworkConnectionStateChanged += NetworkConnectionStateChanged;

            // A launch carrying call arguments goes straight to the matching call screen.
            // OnNewIntent does the same for a relaunch while this instance is on top.
            if (Intent.GetStringExtra(VoiceCallArgs) != null)
            {
                callNavArgs = JsonConvert.DeserializeObject<VoiceCallNavArgs>(Intent.GetStringExtra(VoiceCallArgs));
                NavigateToCallScreen();
            }

            // Notification count and shown notifications are cleared only when the background
            // service instance exists.
            if (LandatroBackgroundService.Instance != null)
            {
                LandatroApplication.NotificationService.ResetNotificationCount();
                LandatroApplication.NotificationService.ClearNotification();
            }
        }
        
        private void ImgNewChat_Click(object sender, EventArgs e)
        {
            viewModel.StartNavigateCommand.Execute(SelectionMode.SingleOrMultipleConfirm);
        }

        /// <summary>
        /// Runs from the background service's static event. The snackbar is anchored to rootLayout.
        /// </summary>
        private void NetworkConnectionStateChanged(bool isnetworkExists)
        {
            ShowNetWorkChangeMessage(rootLayout, isnetworkExists);
        }

        /// <summary>
        /// Offline shows an indefinite snackbar that stays until its cancel action is tapped. Back
        /// online shows a long-duration one. Styling errors and snackbar errors are caught and
        /// dropped.
        /// </summary>
        void ShowNetWorkChangeMessage(View view, bool isOnline)
        {
            try
            {
                Snackbar snackbar;

                if (!isOnline)
                {
                    snackbar = Snackbar.Make(view, GetString(Resource.String.network_connection_error), Snackbar.LengthIndefinite);
                }
                else
                {
                    snackbar = Snackbar.Make(view, GetString(Resource.String.network_connection_success), Snackbar.LengthLong);
                }

                snackbar.SetActionTextColor(ContextCompat.GetColor(this, Resource.Color.tab_indicator_color));
                TextView snackbarTextView = snackbar.View.FindViewById<TextView>(Resource.Id.snackbar_text);
                snackbarTextView.SetTextColor(Color.White);
                View snackbarView = snackbar.View;//get the view of snackbar

                snackbarView.SetBackgroundColor(Color.Gray);

                snackbar.SetAction(GetString(Resource.String.snack_bar_cancel_text), (obj) => { snackbar.Dismiss(); }).Show();
                
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            var extras = intent.Extras;
            // The extra is deserialized only when the bundle exists, holds the key and the value
            // is non-null. Otherwise the current callNavArgs stays as it was.
            if (extras != null && extras.ContainsKey(VoiceCallArgs) && extras.GetString(VoiceCallArgs) != null)
            {
                callNavArgs = JsonConvert.DeserializeObject<VoiceCallNavArgs>(extras.GetString(VoiceCallArgs));
                NavigateToCallScreen();
            }
        }

        /// <summary>
        /// Picks the call activity from the shared SharedUtils.CallScreenState, not from the
        /// intent. Dial opens the dialing screen with separate extras. Incoming and InCall get a
        /// JSON args object and start with NewTask|ClearTop|ExcludeFromRecents. Any other state, or
        /// null callNavArgs, opens nothing.
        /// </summary>
        private void NavigateToCallScreen()
        {
            if (callNavArgs != null)
            {
                switch (SharedUtils.CallScreenState)
                {
                    case CallScreenState.Dial:
                        var intentOld = new Intent(this, typeof(DialingActivity));
                        intentOld.PutStringArrayListExtra("friendIdlist", callNavArgs.RecipientIds);
                        intentOld.PutExtra("DisplayName", callNavArgs.DisplayName);
                        intentOld.PutExtra("sid", callNavArgs.Sid);
                        intentOld.PutExtra("voiceCallType", JsonConvert.SerializeObject(callNavArgs.CallType));
                        StartActivity(intentOld);
                        break;
                    case CallScreenState.Incoming:
                        var intentIn = new Intent(this, typeof(IncomingCallActivity));
                        var args = new IncomingCall(callNavArgs.Initiator, callNavArgs.DisplayName, callNavArgs.RecipientIds, callNavArgs.CallType, callNavArgs.Sid, callNavArgs.AccountId);
                        intentIn.PutExtra("IncomingCallArgs", JsonConvert.SerializeObject(args));
                        intentIn.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ExcludeFromRecents);
                        StartActivity(intentIn);
                        break;
                    case CallScreenState.InCall:
                        var intentInCall = new Intent(this, typeof(CallInProgressActivity));
                        // The two trailing arguments of InCall are passed as 0 and false.
                        var inCallArgs = new InCall(callNavArgs.Initiator, callNavArgs.DisplayName, callNavArgs.RecipientIds, callNavArgs.CallType, callNavArgs.Sid, callNavArgs.AccountId, 0, false);
                        intentInCall.PutExtra("InCallArgs", JsonConvert.SerializeObject(inCallArgs));
                        intentInCall.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ExcludeFromRecents);
                        StartActivity(intentInCall);
                        break;
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised through Util while the files tab is showing a folder. FileItemType.Chat gets only
        /// Accounts and Move. Every other type also gets New Folder and Upload.
        /// </summary>
        private void Util_RMFileTabFolderClicked(FileItemType type)
        {
            if (type == FileItemType.Chat)
            {
                string[] values = new string[]
                {
                "Accounts",
                "Move"
                };
                int[] icons = new int[]
                {
                Resource.Drawable.RM_Accounts,                
                Resource.Drawable.RM_Move
                };

                // RemoveView must run before GetRadialMenuContent, because that call overwrites
                // radialFrame with the new frame. Swapping the two would remove the new menu and
                // leave the old one on screen.
                rootLayout.RemoveView(radialFrame);
                rootLayout.AddView(GetRadialMenuContent(this, values, icons));
            }
            else
            {
                string[] values = new string[]
                 {
                "Accounts",
                "New Folder",
                "Upload",
                "Move"
                 };
                int[] icons = new int[]
                {
                Resource.Drawable.RM_Accounts,
                Resource.Drawable.RM_Folder_New,
                Resource.Drawable.RM_Upload,
                Resource.Drawable.RM_Move
            };

                rootLayout.RemoveView(radialFrame);
                rootLayout.AddView(GetRadialMenuContent(this, values, icons));
            }
            
        }

        /// <summary>
        /// Each page change replaces the radial menu with that tab's actions. Pages 0 (recents) and
        /// 1 (calls) share the six creation actions, page 2 (files) gets Accounts and Move, and
        /// page 3 (notes) gets Accounts and New Note. Other positions leave the menu unchanged.
        /// Util.TabClicked runs first on each of these pages.
        /// </summary>
        private void Pager_PageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            check = e.Position;
            switch (e.Position)
            {
                case 0:
                    Util.TabClicked();

                    string[] values = new string[]
                     {
                "Accounts",
                "New Chat",
                "New Call",
                "New Group",
                "New BroadCast",
                "New Conference"
                     };
                    int[] icons = new int[]
                    {
                Resource.Drawable.RM_Accounts,
                Resource.Drawable.RM_Chat_New,
                Resource.Drawable.RM_Call_New,
                Resource.Drawable.RM_Group_New,
                Resource.Drawable.RM_BroadCast_New,
                Resource.Drawable.RM_Conference_New
                    };

                    rootLayout.RemoveView(radialFrame);
                    rootLayout.AddView(GetRadialMenuContent(this, values, icons));
                    break;
                case 1:
                    Util.TabClicked();

                    string[] values2 = new string[]
                     {
                "Accounts",
                "New Chat",
                "New Call",
                "New Group",
                "New BroadCast",
                "New Conference"
                     };
                    int[] icons2 = new int[]
                    {
                Resource.Drawable.RM_Accounts,
                Resource.Drawable.RM_Chat_New,
                Resource.Drawable.RM_Call_New,
                Resource.Drawable.RM_Group_New,
                Resource.Drawable.RM_BroadCast_New,
                Resource.Drawable.RM_Conference_New
                    };

                    rootLayout.RemoveView(radialFrame);
                    rootLayout.AddView(GetRadialMenuContent(this, values2, icons2));
                    break;
                case 2:
                    Util.TabClicked();

                    string[] values1 = new string[]
                    {
                "Accounts",
                "Move"
                    };
                    int[] icons1 = new int[]
                    {
                Resource.Drawable.RM_Accounts,
                Resource.Drawable.RM_Move
                    };

                    rootLayout.RemoveView(radialFrame);
                    rootLayout.AddView(GetRadialMenuContent(this, values1, icons1));
                    break;
                case 3:
                    Util.TabClicked();

                    string[] values4 = new string[]
                    {
                "Accounts",
                "New Note"
                    };
                    int[] icons4 = new int[]
                    {
                Resource.Drawable.RM_Accounts,
                Resource.Drawable.RM_Notes
                    };

                    rootLayout.RemoveView(radialFrame);
                    rootLayout.AddView(GetRadialMenuContent(this, values4, icons4));
                    break;
            }
        }

        /// <summary>
        /// Order here is the pager order and must line up with Content: recents, calls, files,
        /// notes.
        /// </summary>
        private List<Fragment> GetFragments()
        {
            List<Fragment> fragList = new List<Fragment>();;
            fragList.Add(_recentsFragment);
            fragList.Add(_callsFragment);
            fragList.Add(_filesFragment);
            fragList.Add(_notesFragment);
            return fragList;
        }

        /// <summary>
        /// Only recolors the spinner's displayed item view white. GetChildAt(0) is the view showing
        /// the current selection. Errors are swallowed.
        /// </summary>
        private void Filterlist_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                var filterList = (Android.Widget.Spinner)sender;
                if (filterList != null)
                {
                    string selectedItem = filterList.GetItemAtPosition(e.Position).ToString();
                    ((TextView)filterList.GetChildAt(0)).SetTextColor(Color.White);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Forwards "All" or "Groups" to the recents fragment's filter. Any other entry only gets
        /// the white text.
        /// </summary>
        private void RecentsFilterlist_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                var filterList = (Android.Widget.Spinner)sender;
                if (filterList != null)
                {
                    string selectedItem = filterList.GetItemAtPosition(e.Position).ToString();
                    ((TextView)filterList.GetChildAt(0)).SetTextColor(Color.White);
                    switch (selectedItem)
                    {
                        case "All":
                            _recentsFragment.SelectedFilterItem("All");
                            break;
                        case "Groups":
                            _recentsFragment.SelectedFilterItem("Groups");
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region MenuActions

        /// <summary>
        /// Item ids 1 and 2 are the ids switched on in OnOptionsItemSelected. The titles are then
        /// replaced with spans colored black over their full length, so they are readable on the
        /// menu's background.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, 1, 1, new Java.Lang.String("Settings"));
            menu.Add(0, 2, 2, new Java.Lang.String("Re-Seed"));

            var manageTitle = new SpannableString("Settings");
            manageTitle.SetSpan(new ForegroundColorSpan(Color.ParseColor("#000000")), 0, manageTitle.Length(), 0);
            menu.GetItem(0).SetTitle(manageTitle);

            manageTitle = new SpannableString("Re-Seed");
            manageTitle.SetSpan(new ForegroundColorSpan(Color.ParseColor("#000000")), 0, manageTitle.Length(), 0);
            menu.GetItem(1).SetTitle(manageTitle);

            return true;
        }

        /// <summary>
        /// Id 1 opens settings and id 2 opens the photo activity with a "Navigation From" =
        /// "Dashboard" extra. Both use ClearTop|NewTask. Other ids fall back to the base handling.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case 1:
                    var intent = new Intent(this, typeof(SettingsActivity));
                    intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    StartActivity(intent);
                    return true;

                case 2:
                    var intentReSeed = new Intent(this, typeof(TakePhotoActivity));
                    intentReSeed.PutExtra("Navigation From", "Dashboard");
                    intentReSeed.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    StartActivity(intentReSeed);
                    return true;

                default:
                    break;

            }
            return base.OnOptionsItemSelected(item);
        }
        #endregion

        protected override void OnResume()
        {
            base.OnResume();

            // Re-reads the active account on every resume so the title follows an account switch
            // made elsewhere. A name of 15 or more characters shows its first 10 plus "...". For
            // example "Operations Team Alpha" (21 chars) becomes "Operations...".
            settings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            if (!string.IsNullOrEmpty(settings.DisplayName))
            {
                if (settings.DisplayName.Length < 15)
                {
                    titleView.Text = settings.DisplayName;
                }
                else
                {
                    titleView.Text = settings.DisplayName.Substring(0, 10) + "...";
                }
            }


            if (viewModel != null)
            {
                viewModel.OnAppearing();
                viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                viewModel.PropertyChanged += ViewModel_PropertyChanged;

                // Auth icon rule: online when the viewmodel reports a connection. Otherwise online
                // only if DicAuthStatus records true for the active account. Otherwise offline.
                if (viewModel.IsConnected)
                {
                    imgserverAuth.SetImageResource(Resource.Drawable.Auth_Status_Online);
                }
                else if (SharedUtils.DicAuthStatus != null && SharedUtils.DicAuthStatus.ContainsKey(ActorSystemRefs.ActiveAccount) && SharedUtils.DicAuthStatus[ActorSystemRefs.ActiveAccount] == true)
                {
                    imgserverAuth.SetImageResource(Resource.Drawable.Auth_Status_Online);
                }
                else
                {
                    imgserverAuth.SetImageResource(Resource.Drawable.Auth_Status_Offline);
                }
            }

            // Clears the unread-count badge on the launcher icon.
            ShortcutBadger.RemoveCount(this);

            // This subscription is added on every resume and removed in OnStop, so the handler is
            // attached only while the activity is visible.
            Util.RMFileTabFolderClicked += Util_RMFileTabFolderClicked;
        }

        void CheckConferenceCallMenuItemState()
        {
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// The folder-click unsubscribe and OnDisappearing both sit inside the viewModel null
        /// check, paired with OnResume.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            if (viewModel != null)
            {
                Util.RMFileTabFolderClicked -= Util_RMFileTabFolderClicked;

                viewModel.OnDisappearing();
            }
        }

        /// <summary>
        /// PropertyChanged handling is wrapped in RunOnUiThread because the branches touch views.
        /// IsAccountDeleted refreshes the title from the active account's settings and then resets
        /// IsBusy and IsAccountDeleted to false. DeviceDeletionErrorMsg shows a toast whatever the
        /// property's value.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case "IsConnected":
                        if (viewModel.IsConnected)
                        {
                            imgserverAuth.SetImageResource(Resource.Drawable.Auth_Status_Online);
                        }
                        else
                        {
                            imgserverAuth.SetImageResource(Resource.Drawable.Auth_Status_Offline);
                        }
                        break;
                    case "IsAccountDeleted":
                        if (viewModel.IsAccountDeleted)
                        {
                            var settingsAccount = new AccountSettings(ActorSystemRefs.ActiveAccount);
                            if (titleView.Text != settingsAccount.DisplayName)
                            {
                                titleView.Text = settingsAccount.DisplayName;
                            }
                            viewModel.IsBusy = false;
                            viewModel.IsAccountDeleted = false;
                        }
                        break;
                    case "DeviceDeletionErrorMsg":
                        messageDialog.SendToast(Resources.GetString(Resource.String.devices_deletion_error));
                        break;
                }
            });
        }

        /// <summary>
        /// Pairs with the subscription in OnCreate. The static event would otherwise keep calling
        /// into a destroyed activity.
        /// </summary>
        protected override void OnDestroy()
        {
            LandatroBackgroundService.NetworkConnectionStateChanged -= NetworkConnectionStateChanged;
            base.OnDestroy();
        }
        /// <summary>
        /// An open radial menu absorbs the back press by closing. On the files tab (position 2) the
        /// fragment handles back first, and the activity only goes back when the folder location
        /// has become empty. Otherwise the press stays inside the fragment's folder navigation.
        /// Every other tab uses the default back behavior.
        /// </summary>
        public override void OnBackPressed()
        {
            if (radialMenu != null && radialMenu.IsOpen)
                { radialMenu.Close(); return; }
            switch (check)
            {
                case 2:
                    if (_filesFragment != null)
                    {
                        _filesFragment.OnBackPressed();
                        if (string.IsNullOrEmpty(SharedUtils.CurrentFolderLocation))
                        {
                            base.OnBackPressed();
                            return;
                        }
                    }
                    break;
                default:
                    base.OnBackPressed();
                    break;
            }
        }
        //New Design for Radial Menu
        public View GetRadialMenuContent(Android.Content.Context context, string[] textList, int[] drawableList)
        {
            // Builds the account list: every stored account, plus the add-account entry when there
            // are at most three. For example, two accounts give [a, b, Add], and four or more give
            // only the accounts. With no stored list, only the add entry is present.
            strAccs = new List<string>();
            appSettings = new AppSettings();
            List<string> lstAccounts = appSettings.GetAccounts();
            if (lstAccounts != null)
            {
                foreach (var item in lstAccounts)
                {
                    strAccs.Add(item);
                }

                if (lstAccounts.Count <= 3)
                {
                    strAccs.Add(GetString(Resource.String.add_account));
                }
            }
            else
            {
                strAccs.Add(GetString(Resource.String.add_account));
            }

            // A new frame and menu are created on every call, and the radialFrame and radialMenu
            // fields point to the newest. Callers remove the previous frame themselves.
            radialFrame = new FrameLayout(this);
            radialFrame.LayoutParameters = new FrameLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            radialMenu = new SfRadialMenu(this);
            radialMenu.OuterRimColor = Color.Transparent;
            for (int i = 0; i < textList.Length; i++)
            {
                ImageView imgView = new ImageView(this);
                // Action item Ids are their index in textList. Taps on these are handled through
                // ItemTapped by Text, not by Id.
                imgView.Id = i;
                imgView.SetImageResource(drawableList[i]);
                SfRadialMenuItem menuItem = new SfRadialMenuItem(context)
                {
                    View = imgView,
                    ItemWidth = 30,
                    ItemHeight = 30,
                    Text = textList[i],
                };
                menuItem.ItemTapped += Item_ItemTapped;
                radialMenu.Items.Add(menuItem);
            }
            // Icon choice per account entry: the active account gets the selected icon, the
            // literal "Add Account" gets the add icon, and other entries get the unselected icon.
            // The last entry follows those rules only when the list has exactly four entries. For
            // any other count it gets the add icon, e.g. [a, b, Add] marks index 2 with the add
            // icon.
            for (int i = 0; i < strAccs.Count; i++)
            {
                ImageView imgView = new ImageView(this);
                // The Id is the index into strAccs that AcntImageView_Click and
                // AcntImageView_LongClick read back.
                imgView.Id = i;
                if (i < strAccs.Count - 1)
                {
                    if (strAccs[i] == ActorSystemRefs.ActiveAccount)
                    {
                        imgView.SetImageResource(Resource.Drawable.acc_selected);
                    }
                    else if (strAccs[i] == "Add Account")
                    {
                        imgView.SetImageResource(Resource.Drawable.acc_add);
                    }
                    else
                    {
                        imgView.SetImageResource(Resource.Drawable.acc_unselected);
                    }

                    var accountSettings = new AccountSettings(strAccs[i]);
                    var name = accountSettings.DisplayName;
                }
                else if (strAccs.Count == 4)
                {
                    if (strAccs[i] == ActorSystemRefs.ActiveAccount)
                    {
                        imgView.SetImageResource(Resource.Drawable.acc_selected);
                    }
                    else if (strAccs[i] == "Add Account")
                    {
                        imgView.SetImageResource(Resource.Drawable.acc_add);
                    }
                    else
                    {
                        imgView.SetImageResource(Resource.Drawable.acc_unselected);
                    }
                    var accountSettings = new AccountSettings(strAccs[i]);
                    var name = accountSettings.DisplayName;
                }
                else
                {
                    imgView.SetImageResource(Resource.Drawable.acc_add);
                }

                SfRadialMenuItem menuItem = new SfRadialMenuItem(context)
                {
                    View = imgView,
                    ItemWidth = 45,
                    ItemHeight = 45,
                    Text = strAccs[i]
                };
                imgView.Click -= AcntImageView_Click;
                imgView.Click += AcntImageView_Click;
                imgView.LongClick -= AcntImageView_LongClick;
                imgView.LongClick += AcntImageView_LongClick;
                // Account items are nested under the first top-level item, which every menu set in
                // this activity makes "Accounts".
                radialMenu.Items[0].Items.Add(menuItem);
            }

            radialMenu.RimRadius = 100;
            radialMenu.SelectionColor = Color.LightGray;
            var color = ContextCompat.GetColor(this, Resource.Color.rimColor);
            radialMenu.RimColor = new Color(color);
            radialMenu.CenterButtonRadius = 40;
            radialMenu.SeparatorThickness = 1;
            // ParseColor reads "#90FFFFFF" as ARGB, i.e. white with alpha 0x90, about 56% opaque.
            radialMenu.CenterButtonBackground = Color.ParseColor("#90FFFFFF");
            radialFrame.AddView(radialMenu);
            ImageView imgCentralView = new ImageView(this);
            imgCentralView.SetImageResource(Resource.Drawable.RM_Logo);
            radialMenu.CenterButtonView = imgCentralView;
            ImageView imgBackIcon = new ImageView(this);
            imgBackIcon.SetImageResource(Resource.Drawable.RM_Close);
            radialMenu.CenterButtonBackIcon = imgBackIcon;

            radialMenu.EnableRotation = true;
            radialMenu.IsDragEnabled = true;

            return radialFrame;
        }

        /// <summary>
        /// Deletion is offered only when strAccs has more than two entries, and never for the add
        /// entry or the active account. A long press on the active account shows the logged-in
        /// toast. The chosen id goes into viewModel.SelectedAccountId before the dialog, and Yes
        /// rechecks that it is not the active account before running DeleteCurrentAccountCommand.
        /// </summary>
        private void AcntImageView_LongClick(object sender, View.LongClickEventArgs e)
        {
            try
            {
                var imgV = sender as View;
                if (strAccs != null && strAccs.Count > 2)
                {
                    if (strAccs[imgV.Id] != "Add Account")
                    {
                        if (strAccs[imgV.Id] != ActorSystemRefs.ActiveAccount)
                        {
                            viewModel.SelectedAccountId = strAccs[imgV.Id];
                            AccountSettings settings = new AccountSettings(viewModel.SelectedAccountId);
                            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this, Resource.Style.MyAlertDialogTheme);
                            alert.SetTitle(GetString(Resource.String.delete_account));
                            alert.SetMessage(GetString(Resource.String.are_you_sure_delete_account) + " '" + settings.DisplayName + "' account?");
                            alert.SetPositiveButton("Yes", (senderAlert, args) =>
                            {
                                radialMenu.Close();
                                if (viewModel.SelectedAccountId != ActorSystemRefs.ActiveAccount)
                                {
                                    // An empty DeleteModeNextAccountId is passed with the delete
                                    // command, so no next account is set here.
                                    viewModel.DeleteModeNextAccountId = string.Empty;
                                    viewModel.DeleteCurrentAccountCommand.Execute(null);
                                }
                            });

                            //run this code if the user clicks 'No'
                            alert.SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) =>
                            {
                                radialMenu.Close();
                            });

                            //show the alert
                            Android.App.Dialog dialog = alert.Create();
                            dialog.Show();
                        }
                        else
                        {
                            Toast.MakeText(this, GetString(Resource.String.text_loggedin), ToastLength.Short).Show();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Dispatches by the tapped item's Text, so the strings in the menu arrays must match these
        /// case labels exactly. "Accounts" and any unmatched text do nothing here. Call and
        /// conference actions need SharedUtils.CurrentCallState to be Ended, and group and
        /// conference actions need network availability. Otherwise a toast explains why nothing
        /// opened.
        /// </summary>
        private void Item_ItemTapped(object sender, RadialMenuItemTappedEventArgs e)
        {
            var currentItem = (sender as SfRadialMenuItem).Text;
            switch (currentItem)
            {
                case "New Chat":
                    radialMenu.Close();
                    viewModel.StartNavigateCommand.Execute(SelectionMode.SingleOrMultipleConfirm);
                    break;
                case "New Call":
                    radialMenu.Close();
                    if (SharedUtils.CurrentCallState == VoiceCallState.Ended)
                    {
                        viewModel.StartNavigateCommand.Execute(SelectionMode.MultipleWithConference);
                    }
                    else
                    {
                        messageDialog.SendToast(GetString(Resource.String.callInprogress));
                    }
                    break;
                case "New Group":
                    radialMenu.Close();
                    if (Util.IsNetworkAvailable)
                    {
                        viewModel.StartNavigateCommand.Execute(SelectionMode.MultipleConfirm);
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.network_not_available), ToastLength.Short).Show();
                    }
                    break;
                case "New BroadCast":
                    radialMenu.Close();
                    viewModel.StartNavigateCommand.Execute(SelectionMode.BroadCast);
                    break;
                case "New Conference":
                    radialMenu.Close();
                    if (Util.IsNetworkAvailable)
                    {
                        if (SharedUtils.CurrentCallState == VoiceCallState.Ended)
                        {
                            viewModel.StartNavigateCommand.Execute(SelectionMode.ConferenceConfirm);
                        }
                        else
                        {
                            messageDialog.SendToast(GetString(Resource.String.callInprogress));
                        }
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.network_not_available), ToastLength.Short).Show();
                    }
                    break;
                case "New Folder":
                    radialMenu.Close();
                    Util.RMNewFolderClick();
                    break;
                case "Upload":
                    radialMenu.Close();
                    Util.RMUploadClick();
                    break;
                case "Move":
                    radialMenu.Close();
                    Util.RMMoveClick();
                    break;
                case "New Note":
                    radialMenu.Close();
                    Util.RMNewNoteClick();
                    break;
                case "Share":
                    radialMenu.Close();
                    break;
            }
        }

        /// <summary>
        /// Handles taps on account items. The add entry, when no call is active, offers navigation
        /// to server selection. Another account, when no call is active, offers a switch. The
        /// active account shows the logged-in toast. The radial menu closes after any of these,
        /// unless an exception is thrown first, which is swallowed.
        /// </summary>
        private void AcntImageView_Click(object sender, EventArgs e)
        {
            try
            {
                var imgV = sender as View;
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this, Resource.Style.MyAlertDialogTheme);
                alert.SetTitle(GetString(Resource.String.account_setting));
                string strName = strAccs[imgV.Id];

                if (strName.Equals("Add Account"))
                {
                    if (SharedUtils.CurrentCallState == VoiceCallState.Ended)
                    {
                        alert.SetTitle(GetString(Resource.String.account_setting));
                        alert.SetMessage(GetString(Resource.String.want_to_add_account));
                        alert.SetPositiveButton(GetString(Resource.String.alert_ok), (senderAlert, args) =>
                        {
                            ActorSystemRefs.Navigation.NavigateTo("DataServerSelectionPage");
                        });

                        //run this code if the user clicks 'No'
                        alert.SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) =>
                        {
                        });

                        //show the alert

                        Android.App.Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.please_end_current_call), ToastLength.Short).Show();
                    }
                }
                else
                {
                    selectedAccountId = strName;
                    if (!string.IsNullOrEmpty(selectedAccountId))
                    {
                        if (ActorSystemRefs.ActiveAccount != selectedAccountId)
                        {
                            if (SharedUtils.CurrentCallState == VoiceCallState.Ended)
                            {
                                // The settings field is set to the target account here because
                                // SwitchUserAccount reads settings.DisplayName rather than loading
                                // the account itself.
                                settings = new AccountSettings(selectedAccountId);
                                alert.SetMessage(GetString(Resource.String.want_to_switch_account) + " " + settings.DisplayName + " " + GetString(Resource.String.want_to_switch_account_on) + " " + settings.TenantName + " ?");
                                alert.SetPositiveButton("Yes", (senderAlert, args) =>
                                {
                                    // An account with an expired license goes to the license page
                                    // instead of being switched. The switch path first signals
                                    // AccountStateChanging with false and later
                                    // AccountStateChanged with true from SwitchUserAccount.
                                    if (settings.IsAccountLicenseExpired)
                                    {
                                        ActorSystemRefs.Navigation.NavigateTo("LicenseExpiredPage", new object[]
                                        {
                                            selectedAccountId
                                        }, NavigationType.None);
                                    }
                                    else
                                    {
                                        Util.SendAppState(ClientEventType.AccountStateChanging, false);
                                        SwitchUserAccount(selectedAccountId);
                                    }
                                });

                                //run this code if the user clicks 'No'
                                alert.SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) =>
                                {
                                });

                                //show the alert

                                Android.App.Dialog dialog = alert.Create();
                                dialog.Show();
                            }
                            else
                            {
                                Toast.MakeText(this, GetString(Resource.String.please_end_current_call), ToastLength.Short).Show();
                            }

                        }
                        else
                        {
                            Toast.MakeText(this, GetString(Resource.String.text_loggedin), ToastLength.Short).Show();
                        }
                    }
                }
                radialMenu.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Requires settings to already hold the target account's settings. It updates the folder
        /// root and ActiveAccount, then the title, then the toast (skipped when isDeleteAccount is
        /// true), then the auth icon from DicAuthStatus, then notifies actors, then moves the
        /// pager, then signals the state change. Names of 15 or more characters show their first 15
        /// plus "...". Any exception skips the remaining steps.
        /// </summary>
        private void SwitchUserAccount(string accountId, bool isDeleteAccount = false)
        {
            if (!string.IsNullOrEmpty(accountId))
            {
                try
                {
                    SharedUtils.CurrentFolderLocation = "/" + accountId;
                    ActorSystemRefs.ActiveAccount = accountId;
                    if (settings.DisplayName.Length < 15)
                    {
                        titleView.Text = settings.DisplayName;
                    }
                    else
                    {
                        titleView.Text = settings.DisplayName.Substring(0, 15) + "...";
                    }
                    if (!isDeleteAccount)
                    {
                        Toast.MakeText(this, GetString(Resource.String.user_account) + " " + settings.DisplayName, ToastLength.Short).Show();
                    }
                    if (SharedUtils.DicAuthStatus != null && SharedUtils.DicAuthStatus.ContainsKey(ActorSystemRefs.ActiveAccount) && SharedUtils.DicAuthStatus[ActorSystemRefs.ActiveAccount] == true)
                    {
                        imgserverAuth.SetImageResource(Resource.Drawable.Auth_Status_Online);
                    }
                    else
                    {
                        imgserverAuth.SetImageResource(Resource.Drawable.Auth_Status_Offline);
                    }

                    ActorSystemRefs.System.ActorSelection("/user/*").Tell(SwitchAccount.Instance);

                    accountId = string.Empty;
                    // Moves the pager off the current page: 0 goes to 1, 1 goes to 0, and any
                    // other page goes to 0. This raises PageSelected, which rebuilds the radial
                    // menu for the new page.
                    switch (pager.CurrentItem)
                    {
                        case 0:
                            pager.CurrentItem = 1;
                            break;
                        case 1:
                            pager.CurrentItem = 0;
                            break;
                        default:
                            pager.CurrentItem = 0;
                            break;
                    }
                    Util.SendAppState(ClientEventType.AccountStateChanged, true);
                }
                catch (Exception ex)
                {
                }
            }
        }
        /// <summary>
        /// Serves the fragment list built by GetFragments. Count comes from Content, so the list
        /// must hold at least Content.Length (4) fragments or GetItem will index past its end.
        /// </summary>
        public class MyPagerAdapter : FragmentStatePagerAdapter
        {
            List<Fragment> _fragmentList = new List<Fragment>();
            public MyPagerAdapter (FragmentManager p0,List<Fragment> fragments) : base (p0)
            {
                _fragmentList = fragments;
            }

            public override int Count
            {
                get { return Content.Length; }
            }

            public override Fragment GetItem(int p0)
            {
                return _fragmentList[p0];
            }

            public override Java.Lang.ICharSequence GetPageTitleFormatted(int p0)
            {
                // Titles come from Content by position and are upper-cased, so "Calls" shows as
                // "CALLS". The modulo keeps the index inside the array.
                return new Java.Lang.String(Content[p0 % Content.Length].ToUpper());
            }
        }
    }
}
