/*
 * Runs the chat screen for one conversation, which can be with a user, a private group, a public
 * group or a device. It reads the conversation id from the launching intent or from navigation
 * parameters and builds a ConversationViewModel for it. The message list adapter, the text box,
 * the voice recorder panel, the emoji panel and the radial attachment menu all feed user actions
 * into that view model's properties and commands. View model changes come back through
 * ViewModel_PropertyChanged, which switches to the UI thread and updates the action bar, scroll
 * position and input controls. Media, files and contacts are picked with StartActivityForResult,
 * and OnActivityResult copies each result into the conversation's local directory before handing
 * it to the view model with the vapor time stored by the launcher. Selecting messages opens a
 * contextual action mode whose menu follows the selection lists, and OnDestroyActionMode empties
 * those lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;
using Akka.Actor;
using Android;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.Droid.Adapters;
using Landatro.CSuite.Droid.Helpers;
using Landatro.CSuite.Droid.Services;
using Newtonsoft.Json;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIORenderer;
using Syncfusion.Pdf;
using Syncfusion.SfRadialMenu.Android;
using Syncfusion.XlsIO;
using Syncfusion.XlsIORenderer;
using SharedUtils = Landatro.CSuite.SharedClient.Helpers.SharedUtils;
using Uri = Android.Net.Uri;
using FriendType = Landatro.CSuite.Core.FriendType;
using FileInfo = Landatro.CSuite.Droid.Services.FileInfo;
using AccountSettings = Landatro.CSuite.SharedClient.AccountSettings;
using Message = Landatro.CSuite.SharedClient.Models.Message;
using Path = System.IO.Path;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using System.Text.RegularExpressions;
using System.Linq;
using Android.Text.Format;
using Landatro.CSuite.Droid;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Android.Content.PM;

namespace Landatro.CSuite.Droid
{
    using com.vasundharareddy.emojicon;
    using Landatro.CSuite.SharedClient.ViewModels;

    /// <summary>
    /// Because Orientation and ScreenSize are listed in ConfigurationChanges, Android does not
    /// restart the activity for those changes, so in-memory state such as the recorder timer,
    /// player and selection lists survives them. The screen itself is locked to portrait.
    /// </summary>
    [Activity(Theme = "@style/ConversationTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConversationActivity : BaseActivity, ActionMode.ICallback, TextView.IOnEditorActionListener, View.IOnTouchListener, ViewTreeObserver.IOnGlobalLayoutListener, ActivityCompat.IOnRequestPermissionsResultCallback
    {

        /// <summary>
        /// Holds the capture name built in OpenCamera from an "IMG_SM" prefix and
        /// Util.GetDateFileFormat. It is reassigned on each capture.
        /// </summary>
        string camFileName = string.Empty;
        string camViedoFileName = string.Empty;
        /// <summary>
        /// Id of the open conversation. OnCreate sets it from the intent or navigation parameters,
        /// and the "Friend" property change later overwrites it with viewModel.Friend.UserId.
        /// </summary>
        string friendId = string.Empty;
        string friendName = string.Empty;
        /// <summary>
        /// Vapor time, in seconds, recorded by whichever picker launcher ran last and read back in
        /// OnActivityResult. A value of 0 selects the normal message type, and any other value
        /// selects the Private* variant for the current friend type.
        /// </summary>
        private int selectedItemEvaporateTime = 0;
        public RecyclerView mRecyclerView;
        public ConversationLinearLayoutManger mLayoutManager;
        FrameLayout parentLayout;
        EmojiconEditText edMessageIdentifier;
        ImageView ivSend;
        ImageView ivRecord;
        Chronometer chronometer;
        LinearLayout emojilayout;
        RelativeLayout recordLayout;
        ToggleButton iv_start_voice_record, iv_play_recorded_voice;
        ImageView iv_send_recorded_voice, iv_cancel_send_record;
        /// <summary>
        /// Request codes passed to StartActivityForResult and matched by the switch in
        /// OnActivityResult. They must stay distinct, because the result handler tells sources
        /// apart only by this number.
        /// </summary>
        const int selectPhotoId = 0, takePictureId = 1, selectAudioId = 2, takeVideoId = 3, selectFileId = 4, takeLocationId = 5, readContactId = 6;
        public const string ConversationParams = "ConversationParams";
        /// <summary>
        /// Not null only while the selection action mode is active. Chat_ItemClick checks it to
        /// decide whether a tap toggles selection or opens the message.
        /// </summary>
        public ActionMode _actionMode;
        /// <summary>
        /// Content URI of the pending camera capture. OnSaveInstanceState and
        /// OnRestoreInstanceState keep it, together with photoFile, so the takePictureId result can
        /// still find the captured file if the activity was rebuilt meanwhile.
        /// </summary>
        Uri uri_cam;
        Java.IO.File photoFile, videoFile;
        Uri uri_cam_video;
        ConversationViewModel viewModel;
        IMenu menu;
        /// <summary>
        /// One timer field serves both recording and playback. A new instance is created each time
        /// either starts, and DisplayTimeEvent advances the shared duration counter on every tick.
        /// </summary>
        System.Timers.Timer _recordTimer;
        /// <summary>
        /// Seconds counted by DisplayTimeEvent. It is reset to 0 when recording stops or playback
        /// completes, and IvPlayRecordedVoiceCheckedChange reads 0 as the signal to build a fresh
        /// MediaPlayer instead of resuming the paused one.
        /// </summary>
        int duration = 0;
        /// <summary>
        /// Text of the last timer tick in "mm:ss" form. SendRecordedVoice treats an empty value as
        /// "nothing recorded yet", and CloseVoiceRecoredWindow clears it.
        /// </summary>
        string _fileDuration;
        MediaPlayer mPlayer;
        /// <summary>
        /// Path returned by RecordVoiceWaveFile.RecordVoice. It is assigned on the background
        /// recording thread, then read by playback, send and cancel.
        /// </summary>
        private string audfilePath;
        /// <summary>
        /// Adapter over viewModel.Messages. Selection state (ToggleSelection, GetSelectedIds,
        /// GetSelectedCount) lives in the adapter, while this class mirrors it in sel_item and
        /// _selectedMessages.
        /// </summary>
        ConversationAdapter mAdapter;
        private static string selected_text;
        /// <summary>
        /// Selected rows in the order they were picked, with position, type and token. Action
        /// handlers index viewModel.Messages with item_pos, so positions must still match the list
        /// while the action mode is open.
        /// </summary>
        List<SelectionItem> sel_item = new List<SelectionItem>();
        List<int> sel_item_positions = new List<int>();
        /// <summary>
        /// Handler created on the thread that constructs the activity, which is the UI thread.
        /// </summary>
        public Handler seekHandler = new Handler();
        public Java.Lang.Runnable run;
        private string _viewOpenedFrom = string.Empty;
        TextView voiceDurationTime;
        private LinearLayout infoLayout;
        private ImageView conversationOverlay;
        private int forwardFilesCount = 0;
        List<Message> DateMsgList = new List<Message>();
        private string noteName = "";
        FriendType currentFriendType;
        private bool IsIntentSelected = false;
        private RelativeLayout sendLayout;

        protected override int LayoutResource => Resource.Layout.conversationdetailscreen;
        /// <summary>
        /// Kept current by OnGlobalLayout. The emoji and record panel toggles read it to decide
        /// whether to hide the keyboard first.
        /// </summary>
        public bool IsSoftKeyboardDisplayed = false;
        SfRadialMenu radialMenu;
        MessageDialog messageDialog;
        private List<string> selectedConferenceUsers;
        #region List Scrolling state tracking
        /// <summary>
        /// Bundle key under which OnSaveInstanceState stores the layout manager's scroll state.
        /// </summary>
        private const string LIST_STATE = "listState";
        /// <summary>
        /// Saved scroll state. It is applied once, when IsBusy turns false while ItemTapped is set,
        /// and is then cleared.
        /// </summary>
        private IParcelable mListState = null;
        #endregion
        TextView _ausernametv;
        /// <summary>
        /// Settings of the active account, loaded in OnCreate after any account switch. Used for
        /// the display name in copied text, note paths and the passcode flag in OnDestroy.
        /// </summary>
        AccountSettings accSettings;
        /// <summary>
        /// Message objects matching sel_item. Tag, untag, info and mention actions read this list
        /// rather than indexing by position.
        /// </summary>
        List<Message> _selectedMessages = new List<Message>();
        /// <summary>
        /// Note prepared by SaveNoteItem and completed later in Util_EditYesButtonClicked, once the
        /// name dialog is confirmed.
        /// </summary>
        NoteItem note;
        IMenu contextMenu;
        /// <summary>
        /// Public so other code can set it. Together with mListState it decides whether the end of
        /// loading restores the earlier scroll position or jumps to the newest message.
        /// </summary>
        public bool ItemTapped = false;
        CircleImageView _auserIconView;
        FrameLayout radialFrame;
        TextView _astatustv;
        /// <summary>
        /// Row of the message a reply quotes, found by GetAdapterItemPosition. It stays -1 when no
        /// row is found.
        /// </summary>
        public int replyMsgPosition = -1;
        private RelativeLayout replyLayout;
        EmojiconTextView replyMessageIdentifier;
        Button imgCancelReplymsg;
        ImageView imgreplymsg, imgreplymsgicon;
        FrameLayout flcancellayout;
        Button tvCancelReplymsg;
        TextView tvReplyUserName;
        string accountId = string.Empty;
        string SelectedMembers = string.Empty;
        /// <summary>
        /// Snapshot of one selected row, taken at selection time. Its type is used to decide which
        /// context menu items apply.
        /// </summary>
        public class SelectionItem
        {
            public int item_pos { get; set; }
            public MessageType item_type { get; set; }
            public string item_msg_token { get; set; }
        }

        /// <summary>
        /// Static, so the text built by the copy action is shared by every instance of this
        /// activity. The paste action resets it.
        /// </summary>
        static string msg_text = "";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Window flag Secure keeps the conversation out of screenshots and shows it blank in
            // the recent-apps list.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            parentLayout = FindViewById<FrameLayout>(Resource.Id.conversation_parent_layout);
            parentLayout.SetBackgroundResource(Resource.Drawable.conversation_background);

            // A launch that carries a "friendId" extra (for example from a notification) takes
            // priority. Otherwise the id comes from parameters left by the navigation service,
            // which removes them as it reads them.
            if (!string.IsNullOrEmpty(Intent.GetStringExtra("friendId")))
            {
                friendId = Intent.GetStringExtra("friendId");
                if (!string.IsNullOrEmpty(Intent.GetStringExtra("accountId")))
                {
                    accountId = Intent.GetStringExtra("accountId");
                }
            }
            else
            {
                object[] parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
                if (parameters != null)
                {
                    // The first navigation parameter is taken as the conversation id. A value that
                    // is not a string becomes null through the as-cast.
                    friendId = parameters[0] as string;
                }
                else
                {
                    Finish();
                }
            }

            // The intent can name an account other than the active one. The switch only happens
            // when no call is in progress; in that case the screen reopens the dashboard under the
            // new account instead of showing this conversation.
            if (!string.IsNullOrEmpty(accountId) && !accountId.Equals(ActorSystemRefs.ActiveAccount))
            {
                if (SharedUtils.CurrentCallState == CallState.None)
                {
                    AccountSettings switchedAccount = new AccountSettings(accountId);
                    // The active account is changed before the switch message is broadcast, so
                    // actors handling it already see the new account.
                    ActorSystemRefs.ActiveAccount = accountId;
                    Toast.MakeText(this, GetString(Resource.String.switched_to) + " " + switchedAccount.DisplayName + " account in " + switchedAccount.TenantName, ToastLength.Long).Show();
                    ActorSystemRefs.System.ActorSelection("/user/*").Tell(SwitchAccount.Instance, null);
                    Intent dashboardIntent = new Intent(this, typeof(DashbaordActivity));
                    // ClearTop together with NewTask brings the dashboard up and drops activities
                    // above it from the stack, and Finish then closes this screen.
                    dashboardIntent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    StartActivity(dashboardIntent);
                    Finish();
                    return;
                }
                Toast.MakeText(this, GetString(Resource.String.cannot_switch_account_during_call), ToastLength.Short).Show();
                Finish();
                return;
            }

            accSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            // Without a "ViewOpenedFrom" extra the screen counts as opened from a notification.
            // OnBackPressed then returns to the dashboard instead of just finishing.
            if (!string.IsNullOrEmpty(Intent.GetStringExtra("ViewOpenedFrom")))
            {
                _viewOpenedFrom = Intent.GetStringExtra("ViewOpenedFrom");
            }
            else
            {
                _viewOpenedFrom = "Notification";
            }
            messageDialog = new MessageDialog();
            // A fresh FileInfo is stored in the shared ActorSystemRefs slot each time a
            // conversation screen is created.
            ActorSystemRefs.FileInfo = new FileInfo();
            // The view model is built for the resolved id. The PropertyChanged subscription that
            // follows goes through the ObservableObject cast, and OnDestroy removes it the same
            // way.
            viewModel = new ConversationViewModel(friendId);
            ((GalaSoft.MvvmLight.ObservableObject)viewModel).PropertyChanged += ViewModel_PropertyChanged;

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            // Every layout pass of the parent calls OnGlobalLayout, which works out whether the
            // soft keyboard is showing.
            parentLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            conversationOverlay = FindViewById<ImageView>(Resource.Id.conversation_overlay);
            conversationOverlay.Visibility = ViewStates.Gone;

            LayoutInflater inflater = LayoutInflater.From(this);
            // The action bar shows a custom view (avatar, name, status) instead of the standard
            // title, which is switched off above.
            View actionBarView = inflater.Inflate(Resource.Layout.conversation_actionbar, null);
            _auserIconView = actionBarView.FindViewById<CircleImageView>(Resource.Id.action_bar_user_icon);
            infoLayout = actionBarView.FindViewById<LinearLayout>(Resource.Id.action_bar_info_layout);
            if (infoLayout != null)
            {
                infoLayout.Enabled = true;
            }
            _ausernametv = actionBarView.FindViewById<TextView>(Resource.Id.action_bar_user_name);
            _astatustv = actionBarView.FindViewById<TextView>(Resource.Id.action_bar_status);
            SupportActionBar.CustomView = actionBarView;
            SupportActionBar.SetDisplayShowCustomEnabled(true);

            edMessageIdentifier = FindViewById<EmojiconEditText>(Resource.Id.ed_message_identifier);
            ImageView ivEmoji = FindViewById<ImageView>(Resource.Id.iv_emoji);
            ivSend = FindViewById<ImageView>(Resource.Id.iv_send);
            ivRecord = FindViewById<ImageView>(Resource.Id.iv_record);
            recordLayout = FindViewById<RelativeLayout>(Resource.Id.record_layout);
            chronometer = FindViewById<Chronometer>(Resource.Id.chronometer);
            iv_start_voice_record = FindViewById<ToggleButton>(Resource.Id.iv_start_voice_record);
            iv_play_recorded_voice = FindViewById<ToggleButton>(Resource.Id.iv_play_recorded_voice);
            iv_send_recorded_voice = FindViewById<ImageView>(Resource.Id.iv_send_recorded_voice);
            iv_cancel_send_record = FindViewById<ImageView>(Resource.Id.iv_cancel_send_record);
            mRecyclerView = FindViewById<RecyclerView>(Resource.Id.conversation_recycler_view);
            emojilayout = FindViewById<LinearLayout>(Resource.Id.emoji_layout);
            sendLayout = FindViewById<RelativeLayout>(Resource.Id.send_layout);
            replyLayout = FindViewById<RelativeLayout>(Resource.Id.reply_layout);
            imgCancelReplymsg = FindViewById<Button>(Resource.Id.img_cancel_reply_msg);
            replyMessageIdentifier = FindViewById<EmojiconTextView>(Resource.Id.reply_message_identifier);
            imgreplymsg = FindViewById<ImageView>(Resource.Id.img_reply_msg);
            imgreplymsgicon = FindViewById<ImageView>(Resource.Id.img_reply_msg_icon);
            flcancellayout = FindViewById<FrameLayout>(Resource.Id.fl_cancel_layout);
            tvCancelReplymsg = FindViewById<Button>(Resource.Id.tv_cancel_reply_msg);
            tvReplyUserName = FindViewById<TextView>(Resource.Id.tv_reply_user_name);
            // The layout starts with the emoji and voice record panels hidden.
            emojilayout.Visibility = recordLayout.Visibility = ViewStates.Gone;

            // This layout manager drives scrolling throughout the class. ViewModel_PropertyChanged
            // and OpenRecordAudio scroll through it, and OnSaveInstanceState saves its state.
            mLayoutManager = new ConversationLinearLayoutManger(this);
            var onScrollListener = new RecyclerViewOnScrollListener(mLayoutManager);
            onScrollListener.LoadMoreEvent += OnScrollListener_LoadMoreEvent;
            mRecyclerView.AddOnScrollListener(onScrollListener);
            mRecyclerView.SetLayoutManager(mLayoutManager);
            // When the list gets shorter (keyboard or a panel opening), MRecyclerView_LayoutChange
            // scrolls back to the newest message.
            mRecyclerView.LayoutChange += MRecyclerView_LayoutChange;
            try
            {
                mAdapter = new ConversationAdapter(this, viewModel);
                // Fixed size, a cache of 20 off-screen item views and a high-quality drawing cache
                // are performance settings only; they do not change which messages are shown.
                mRecyclerView.HasFixedSize = true;
                mRecyclerView.SetItemViewCacheSize(20);
                mRecyclerView.DrawingCacheEnabled = true;
                mRecyclerView.DrawingCacheQuality = DrawingCacheQuality.High;
                mRecyclerView.SetAdapter(mAdapter);

                // Removing the handler before adding it keeps it attached exactly once, even if
                // this code runs again on the same instance.
                infoLayout.Click -= InfoLayout_Click;
                infoLayout.Click += InfoLayout_Click;
                // Text changes swap the camera and send buttons and send typing notifications.
                edMessageIdentifier.TextChanged += EdMessageIdentifier_TextChanged;
                edMessageIdentifier.SetOnTouchListener(this);
                edMessageIdentifier.SetOnEditorActionListener(this);
                // A short press sends a normal message, and a long press sends a vapor message
                // using the current interval.
                ivSend.Click += OnSendClick;
                ivSend.LongClick += IvSend_LongClick;
                ivEmoji.Click += OnEmojiIConClicked;
                ivRecord.Click += IvRecord_Click;
                ivRecord.LongClick += IvRecord_LongClick;
                iv_start_voice_record.CheckedChange += IvStartVoiceRecordCheckedChange;
                iv_play_recorded_voice.CheckedChange += IvPlayRecordedVoiceCheckedChange;
                iv_send_recorded_voice.Click += OnSendRecordedVoiceClick;
                iv_send_recorded_voice.LongClick += OnSendRecordedVoiceLongClick;
                iv_cancel_send_record.Click += OnCancelSendRecordClick;
                _auserIconView.Click += _auserIconView_Click;
                imgCancelReplymsg.Click += CancelReplymsg_Click;
                tvCancelReplymsg.Click += CancelReplymsg_Click;
                // These handlers go onto static events, so OnDestroy removes them.
                EmojiconsFragment.EmojiClicked += EmojiconsFragment_EmojiClicked;
                EmojiconsFragment.EmojiconBackspaceClicked += EmojiconsFragment_EmojiconBackspaceClicked;

                // Opens the list at the newest message.
                if (viewModel != null && viewModel.Messages != null && viewModel.Messages.Count > 0)
                {
                    mRecyclerView.GetLayoutManager().ScrollToPosition(viewModel.Messages.Count - 1);
                }
                // The -= / += pairs on the adapter events keep one subscription each.
                mAdapter.ItemClick -= Chat_ItemClick;
                mAdapter.ItemClick += Chat_ItemClick;
                mAdapter.ItemLongClick -= Chat_ItemLongClick;
                mAdapter.ItemLongClick += Chat_ItemLongClick;
                mAdapter.ReplyMsgItemClick -= Chat_ReplyMsgItemClick;
                mAdapter.ReplyMsgItemClick += Chat_ReplyMsgItemClick;

                // A saved draft (written by OnBackPressed) is put back into the editor and the
                // view model. The send button replaces the record button, any reply banner is
                // rebuilt, and the draft is then removed so it is restored only once.
                DraftMessage draftMessage = RealmDatabase.GetDraftMessage(friendId, ActorSystemRefs.ActiveAccount);
                if (draftMessage != null && !string.IsNullOrEmpty(friendId))
                {
                    // The draft is restored into the view model, which needs a FriendId. It is
                    // filled from the resolved id if the view model has none yet.
                    if (string.IsNullOrEmpty(viewModel.FriendId))
                    {
                        viewModel.FriendId = friendId;
                    }
                    edMessageIdentifier.Text = draftMessage.DraftMsg;
                    viewModel.Text = draftMessage.DraftMsg;
                    ivRecord.Visibility = ViewStates.Gone;
                    ivSend.Visibility = ViewStates.Visible;
                    if (draftMessage.IsReplyMsg && !string.IsNullOrEmpty(draftMessage.ReplyMsgToken))
                    {
                        Message replyMessage = RealmDatabase.GetMessage(ActorSystemRefs.ActiveAccount, draftMessage.ReplyMsgToken);
                        if (replyMessage != null)
                        {
                            LoadMentionsView(replyMessage);
                        }
                    }
                    viewModel.RemoveDraftMsgCommand.Execute(null);
                }

                // The radial attachment menu is added only when the conversation is found and is
                // not a private group. A missing conversation therefore gets no attachment menu.
                Friend friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
                if (friend != null && friend.FriendType != FriendType.PrivateGroup)
                {
                    parentLayout.AddView(GetRadialMenuContent(this));
                }
                // AppPermissions receives this activity to show its prompts, and raises
                // PermissionGranted so a grant can resume the action that asked for it.
                AppPermissions.Activity = this;
                AppPermissions.PermissionGranted -= AppPermissions_PermissionGranted;
                AppPermissions.PermissionGranted += AppPermissions_PermissionGranted;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A long press on the camera icon captures with the current vapor interval, whereas
        /// IvRecord_Click uses 0. Without camera permission the interval travels with the request
        /// and comes back through AppPermissions_PermissionGranted.
        /// </summary>
        private void IvRecord_LongClick(object sender, View.LongClickEventArgs e)
        {
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) != (int)Permission.Granted)
            {
                AppPermissions.CheckCameraPermission(parentLayout, "Camera", SharedUtils.EvaporateIntervalTime);
                return;
            }

            OpenCamera(SharedUtils.EvaporateIntervalTime);
        }

        /// <summary>
        /// Resumes an action after a permission grant. The permission name chooses the action, and
        /// vaporTime carries the interval from the original request. Names not listed here, such as
        /// "Storage" or "RecordAudio", reach default and start nothing.
        /// </summary>
        private void AppPermissions_PermissionGranted(string permission, int vaporTime = 0)
        {
            switch (permission)
            {
                case "Camera":
                    OpenCamera(vaporTime);
                    break;
                case "Location":
                    viewModel.LoadLocationMessageCommand.Execute(vaporTime);
                    break;
                case "Contacts":
                    OpenContacts(vaporTime);
                    break;
                case "Video":
                    // Video capture is refused while a call is active or dialing; the toast is
                    // shown instead.
                    if (SharedUtils.CurrentCallState == CallState.InCall || SharedUtils.CurrentCallState == CallState.JingleDialing)
                    {
                        Toast.MakeText(this, GetString(Resource.String.vediocall_inprogress), ToastLength.Short).Show();
                        return;
                    }
                    else
                        OpenVideoRecorder(vaporTime);
                    break;
                case "MicroPhone":
                    // A microphone grant continues straight to starting a call, which matches the
                    // call menu item that requests this permission.
                    MakeCall();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the system's answer to a permission request. An empty grantResults array means
        /// the request was interrupted, so nothing is done. Only the first permission of each
        /// request is inspected. Each case re-prompts, or explains, for the permission named in its
        /// own dialog text.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnumAttribute] Permission[] grantResults)
        {
            if (grantResults.Length == 0) return;
            switch (requestCode)
            {
                case 0:
                    if (grantResults[0] == Permission.Denied)
                    {
                        // After a denial, ShouldShowRequestPermissionRationale returns false when
                        // the system will not show the prompt again. In that case the user is sent
                        // to settings through an info dialog; otherwise the helper asks again.
                        bool showRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!showRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog("To capture photos and videos, allow essential access to your camera." + "Please open settings, go to permissions and allow the camera permission.", "Camera");
                        }
                        else
                        {
                            AppPermissions.CheckCameraPermission(parentLayout, "Camera", 0);
                        }

                    }
                    break;
                case 2:
                    if (grantResults[0] == Permission.Denied)
                    {
                        bool showRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!showRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog("Storage permissions are needed to save and access the existed files to share, allow essential access to your storage." + "Please open settings, go to permissions and allow the storage permission.", "Storage");
                        }
                        else
                        {
                            AppPermissions.CheckStoragePermission(parentLayout, "Storage", 0);
                        }

                    }
                    break;
                case 3:
                    if (grantResults[0] == (int)Permission.Granted)
                    {
                        if (Util.IsNetworkAvailable)
                        {
                            // On a microphone grant with a network available, audio is marked as
                            // enabled, the account manager actor is told to set up VOIP, and the
                            // phone permission is requested next.
                            SharedUtils.IsAudioPermissionEnabled = true;
                            ActorSystemRefs.AccountManager.Tell(InitializeVoipActor.Instance);
                            AppPermissions.CheckCallPhonePermission(parentLayout, "Telephone");
                        }
                        else
                        {
                            messageDialog.SendToast(GetString(Resource.String.connection_is_required_check_network_settings));
                        }
                    }
                    else if (grantResults[0] == Permission.Denied)
                    {
                        bool showRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!showRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog(" Microphone permission is mandatory to use VOIP calls, allow essential access to your microphone. " + "Please open settings, go to permissions and allow the microphone permission.", "MicroPhone");
                        }
                        else
                        {
                            AppPermissions.CheckAudioPermission(parentLayout, "MicroPhone");
                        }
                    }
                    break;
                case 4:
                    if (grantResults[0] == Permission.Denied)
                    {
                        bool showRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!showRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog("Contacts permission is needed to share the contact, allow essential access to your contacts." + "Please open settings, go to permissions and allow the Contacts permission.", "Contacts");
                        }
                        else
                        {
                            AppPermissions.CheckContactsPermission(parentLayout, "Contacts", 0);
                        }

                    }
                    break;
                case 5:
                    if (grantResults[0] == Permission.Denied)
                    {
                        bool showRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!showRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog("To send a nearby place or your location allow essential to access your location." + "Please open settings, go to permissions and allow the Location permission.", "Location");
                        }
                        else
                        {
                            AppPermissions.CheckLocationPermission(parentLayout, "Location", 0);
                        }

                    }
                    break;
                case 6:
                    if (grantResults[0] == (int)Permission.Granted)
                    {
                        // A grant needs no follow-up here.
                        break;
                    }
                    else if (grantResults[0] == Permission.Denied)
                    {
                        bool showRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!showRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog("Telephone permission is required to handle GSM call during VOIP call. " + "Allow essential access to your Telephone permission." + "Please open settings, go to permissions and allow the Telephone permission.", "CallPhone");
                        }
                        else
                        {
                            AppPermissions.CheckCallPhonePermission(parentLayout, "CallPhone");
                        }
                    }
                    break;
                case 8:

                    // When this microphone grant arrives and the network is up, the recorder panel
                    // opens right away.
                    if (grantResults[0] == (int)Permission.Granted)
                    {
                        if (Util.IsNetworkAvailable)
                        {
                            OpenRecordAudio();
                        }
                        else
                        {
                            messageDialog.SendToast(GetString(Resource.String.connection_is_required_check_network_settings));
                        }
                    }
                    else if (grantResults[0] == Permission.Denied)
                    {
                        bool showRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!showRationale)
                        {
                            AppPermissions.ShowPermissionInfoDialog(" Microphone permission is mandatory to record the voice, Allow essential access to your microphone." + "Please open settings, go to permissions and allow the microphone permission. ", "MicroPhone");
                        }
                        else
                        {
                            AppPermissions.CheckAudioPermission(parentLayout, "RecordAudio");
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// A smaller bottom edge means the list was squeezed, for example by the keyboard. The
        /// scroll to the last message is posted 100 ms later so it runs after the new layout is in
        /// place, and it is skipped when there are no messages.
        /// </summary>
        private void MRecyclerView_LayoutChange(object sender, View.LayoutChangeEventArgs e)
        {
            if (e.Bottom < e.OldBottom)
            {
                Action runnable = () =>
                {
                    if (viewModel != null && viewModel.Messages != null && viewModel.Messages.Count > 0)
                    {
                        mRecyclerView.GetLayoutManager().ScrollToPosition(viewModel.Messages.Count-1);
                    }
                };
                mRecyclerView.PostDelayed(runnable, 100);
            }
        }
        private void EmojiconsFragment_EmojiClicked(Emojicon emojicon)
        {
            // The emoji panel's static events are routed into this screen's editor, which is why
            // OnDestroy removes these handlers.
            EmojiconsFragment.Input(edMessageIdentifier, emojicon);
        }
        private void EmojiconsFragment_EmojiconBackspaceClicked(View view)
        {
            EmojiconsFragment.Backspace(edMessageIdentifier);
        }
        /// <summary>
        /// Leaves reply mode. The view model's reply flag and token are cleared along with the
        /// banner, so the next send is a plain message.
        /// </summary>
        private void CancelReplymsg_Click(object sender, EventArgs e)
        {
            viewModel.isReplyMsg = false;
            viewModel.replyMsgToken = "";
            replyLayout.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// The full-size profile view opens only when the stored friend has an avatar; otherwise
        /// the tap does nothing.
        /// </summary>
        private void _auserIconView_Click(object sender, EventArgs e)
        {
            Friend friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
            if (friend != null && friend.IsAvatar)
            {
                viewModel.ProfileFullViewCommand.Execute(friendId);
            }

        }
        /// <summary>
        /// Public group membership decides whether the user can write. Non-members lose the send
        /// bar, the attachment menu and the call item. menu is null until OnCreateOptionsMenu runs,
        /// and that method applies the same rule when the menu is built.
        /// </summary>
        private void CheckYouExistsInGroup()
        {
            if (viewModel!=null && !viewModel.CheckYouExistsInGroup)
            {
                sendLayout.Visibility = ViewStates.Gone;
                if (radialFrame != null)
                {
                    radialFrame.Visibility = ViewStates.Gone;
                }
                if (menu != null)
                {
                    menu.FindItem(Resource.Id.menu_ajoin).SetVisible(false);
                }
            }
            else
            {
                sendLayout.Visibility = ViewStates.Visible;
                if (radialFrame != null)
                {
                    radialFrame.Visibility = ViewStates.Visible;
                }
                if (menu != null)
                {
                    menu.FindItem(Resource.Id.menu_ajoin).SetVisible(true);
                }
            }
        }

        private void OnScrollListener_LoadMoreEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reloads the conversation from the local database and sets currentFriendType, which
        /// SendMessage, EdMessageIdentifier_TextChanged and the result handlers depend on. Users
        /// also get a last-seen request. Groups get a fixed status text, and devices only a default
        /// picture.
        /// </summary>
        private void SetProfilePic()
        {
            Friend friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
            if (friend != null)
            {
                currentFriendType = friend.FriendType;


                switch (currentFriendType)
                {
                    case FriendType.User:
                        ShowProfile();
                        GetLastSeenStatus();
                        break;
                    case FriendType.PublicGroup:
                        ShowProfile();
                        _astatustv.Text = GetString(Resource.String.public_group);
                        break;
                    case FriendType.PrivateGroup:
                        _auserIconView.SetImageResource(Resource.Drawable.default_group_thumb);
                        _astatustv.Text = GetString(Resource.String.private_group);
                        break;
                    case FriendType.Device:
                        _auserIconView.SetImageResource(Resource.Drawable.default_user_thumb);
                        break;
                    default:
                        _auserIconView.SetImageResource(Resource.Drawable.default_user_thumb);
                        break;
                }
            }
        }
        /// <summary>
        /// Shows the stored thumbnail when the friend has an avatar and one can be loaded.
        /// Otherwise it shows the default picture for the friend type: user thumb for users, green
        /// group thumb for public groups.
        /// </summary>
        private void ShowProfile()
        {
            Friend friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
            if (friend != null && friend.IsAvatar)
            {
                Bitmap profilePic = Util.GetProfileThumbnail(friendId, "");
                if (profilePic != null)
                    _auserIconView.SetImageBitmap(profilePic);
                else
                {
                    if (currentFriendType == FriendType.User)
                        _auserIconView.SetImageResource(Resource.Drawable.default_user_thumb);
                    else if (currentFriendType == FriendType.PublicGroup)
                        _auserIconView.SetImageResource(Resource.Drawable.default_group_thumb_green);
                }
            }
            else
            {
                if (currentFriendType == FriendType.User)
                    _auserIconView.SetImageResource(Resource.Drawable.default_user_thumb);
                else
                    _auserIconView.SetImageResource(Resource.Drawable.default_group_thumb_green);
            }
        }
        /// <summary>
        /// Last seen is only requested with a network. The answer comes back as the "LastSeen"
        /// property change, which writes the status line.
        /// </summary>
        private void GetLastSeenStatus()
        {
            if (Util.IsNetworkAvailable)
            {
                LastSeenStatus();
            }
        }
        /// <summary>
        /// While the action mode is open, a tap only toggles selection (Info and Device rows
        /// excluded). Otherwise the message type decides what happens, in this order: contact,
        /// location, image/video/file, audio. A message whose type carries several flags takes the
        /// first matching branch.
        /// </summary>
        private void Chat_ItemClick(object sender, int position)
        {
            Message message = viewModel.Messages[position];
            if (_actionMode != null)
            {
                if (message != null && !message.Type.HasFlag(MessageType.Info) && !message.Type.HasFlag(MessageType.Device))
                {
                    OnListItemSelect(position);
                }
            }
            else if (message.Type.HasFlag(MessageType.Contact))
            {
                if (!String.IsNullOrEmpty(message.Text))
                {
                    AddressBookDetails addressBook = new AddressBookDetails();
                    addressBook.contactNumbers = new List<string>();
                    if (message.Text.Length > 1)
                    {
                        // Contact text is a comma-separated name followed by numbers. For example,
                        // "Name,111,222" gives the name "Name" and the numbers 111 and 222. Text
                        // with no comma (one part) is ignored.
                        string[] contacts = message.Text.Split(',');
                        if (contacts.Count() > 1)
                        {
                            addressBook.Name = contacts[0];
                            for (int i = 1; i < contacts.Count(); i++)
                            {
                                addressBook.contactNumbers.Add(contacts[i]);
                            }
                            var param = new object[] { addressBook.Name, addressBook.contactNumbers };
                            viewModel.ShareContactDetailsCommand.Execute(param);
                        }
                    }
                }
            }
            else if (message.Type.HasFlag(MessageType.Location))
            {
                // The text before the first '@' is "latitude,longitude". For example,
                // "12.5,77.1@Somewhere" becomes a maps query for loc:12.5,77.1, with the same pair
                // as the label, and is opened with ActionView.
                string mesage = message.Text.Substring(0, message.Text.IndexOf('@'));
                string[] mLocationSplitArray = mesage.Split(',');
                Intent intent = new Intent(Intent.ActionView);
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                intent.SetData(Uri.Parse("http://maps.google.com/maps?q=" + "loc:" + mLocationSplitArray[0] + "," + mLocationSplitArray[1] + "(" + mLocationSplitArray[0] + "," + mLocationSplitArray[1] + ")"));
                StartActivity(intent);
            }
            else if (message.Type.HasFlag(MessageType.Image) || message.Type.HasFlag(MessageType.Video) || message.Type.HasFlag(MessageType.File))
            {
                // Images, videos and files are opened by the view model.
                viewModel.FileTappedCommand.Execute(message);
            }
            else if (message.Type.HasFlag(MessageType.Audio))
            {
                // Audio plays or pauses in place inside its row, through the adapter.
                mAdapter.PlayPause(message);
            }
        }
        /// <summary>
        /// A long press starts the selection or extends it. Info rows are skipped here, and
        /// OnListItemSelect also skips Device rows.
        /// </summary>
        private void Chat_ItemLongClick(object sender, int e)
        {
            try
            {
                Message message = viewModel.Messages[e];
                if (message != null && !message.Type.HasFlag(MessageType.Info))
                {
                    OnListItemSelect(e);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// A tap on a quoted reply looks up the original message by its token, then scrolls to its
        /// row and toggles its highlight so the user can see which message was quoted.
        /// </summary>
        private void Chat_ReplyMsgItemClick(object sender, int e)
        {
            try
            {
                Message message = mAdapter.viewModel.Messages[e];
                if (message != null && !message.Type.HasFlag(MessageType.Info) && message.IsReplyMsg && !string.IsNullOrEmpty(message.ReplyMessageToken))
                {
                    Message refMsg = RealmDatabase.GetMessage(ActorSystemRefs.ActiveAccount, message.ReplyMessageToken);
                    replyMsgPosition = GetAdapterItemPosition(refMsg.MessageToken);
                    if (refMsg != null && replyMsgPosition != -1)
                    {
                        mRecyclerView.ScrollToPosition(replyMsgPosition);
                        mAdapter.ToggleSelection(replyMsgPosition);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void OnSendClick(object sender, EventArgs e)
        {
            SendMessage(false, 0);
        }

        /// <summary>
        /// Long press sends a vapor message with the current interval. For the conversation
        /// "landatrosupport" it sends a normal message instead.
        /// </summary>
        private void IvSend_LongClick(object sender, View.LongClickEventArgs e)
        {
            if (friendId == "landatrosupport")
            {
                SendMessage(false, 0);
                return;
            }
            SendMessage(true, SharedUtils.EvaporateIntervalTime);
        }
        /// <summary>
        /// Validates the editor text and sends it. The text is trimmed, refused above 2048
        /// characters, and ignored when empty. The message type comes from the friend type and the
        /// vapor flag, and the text is sent with EvaporateTime. Clearing the editor afterwards
        /// fires EdMessageIdentifier_TextChanged, which brings the camera button back where the
        /// friend type allows it.
        /// </summary>
        private void SendMessage(bool isEvaporate, int EvaporateTime)
        {
            var Msg = edMessageIdentifier.Text.Trim();
            var MsgBytes = System.Text.Encoding.UTF8.GetBytes(Msg);
            // Length counts UTF-16 code units, so 2048 letters pass while 2049 do not, and an
            // emoji outside the basic plane counts as two.
            if (Msg.Length > 2048)
            {
                Toast.MakeText(this, GetString(Resource.String.unable_to_send_size), ToastLength.Short).Show();
                return;
            }
            if (!String.IsNullOrEmpty(Msg))
            {
                viewModel.Text = Msg;
                // Each friend type has a normal and a vapor message type. For example, a vapor
                // send in a private group uses GroupPrivateMessage. Unknown types fall back to a
                // normal Message.
                switch (currentFriendType)
                {
                    case FriendType.User:
                        viewModel.MessageType = !isEvaporate ? Landatro.CSuite.Core.Requests.MessageType.Message : Landatro.CSuite.Core.Requests.MessageType.PrivateMessage;
                        break;
                    case FriendType.PrivateGroup:
                        viewModel.MessageType = !isEvaporate ? Landatro.CSuite.Core.Requests.MessageType.GroupMessage : Landatro.CSuite.Core.Requests.MessageType.GroupPrivateMessage;
                        break;
                    case FriendType.PublicGroup:
                        viewModel.MessageType = !isEvaporate ? Landatro.CSuite.Core.Requests.MessageType.PublicGroupMessage : Landatro.CSuite.Core.Requests.MessageType.PublicGroupPrivateMessage;
                        break;
                    case FriendType.Device:
                        viewModel.MessageType = !isEvaporate ? Landatro.CSuite.Core.Requests.MessageType.Message : Landatro.CSuite.Core.Requests.MessageType.PrivateMessage;
                        break;
                    default:
                        viewModel.MessageType = Landatro.CSuite.Core.Requests.MessageType.Message;
                        break;
                }
                // The vapor time goes as the command parameter. Normal sends pass 0.
                viewModel.SendMessageCommand.Execute(EvaporateTime);
                edMessageIdentifier.Text = string.Empty;
                if (viewModel.Messages.Count > 0)
                {
                    mRecyclerView.GetLayoutManager().ScrollToPosition(viewModel.Messages.Count - 1);
                }
            }
        }

        /// <summary>
        /// Toggles the emoji panel. When opening it, the keyboard and the record panel are closed
        /// first so only one input panel is on screen; OnGlobalLayout also hides the keyboard again
        /// if it reappears while this panel is open.
        /// </summary>
        private void OnEmojiIConClicked(object sender, EventArgs e)
        {
            if (emojilayout.Visibility == ViewStates.Gone)
            {
                if (IsSoftKeyboardDisplayed|| recordLayout.Visibility != ViewStates.Gone )
                {
                    HideSoftKeyboard();
                    recordLayout.Visibility = ViewStates.Gone;
                }
                emojilayout.Visibility = ViewStates.Visible;
            }
            else
            {
                emojilayout.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        /// Despite the button's name, a short press opens the camera with no vapor time, asking for
        /// camera permission first when needed.
        /// </summary>
        private void IvRecord_Click(object sender, EventArgs e)
        {
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) != (int)Permission.Granted)
            {
                AppPermissions.CheckCameraPermission(parentLayout, "Camera", 0);
                return;
            }
            OpenCamera(0);
        }
        /// <summary>
        /// Toggles the voice recorder panel. Opening it closes the keyboard and the emoji panel.
        /// Closing it while a recording runs first raises CloseAudioRecord's confirmation, whose
        /// Cancel button makes the panel visible again. Either way the list then scrolls to its
        /// last item.
        /// </summary>
        private void OpenRecordAudio()
        {
            if (recordLayout.Visibility != ViewStates.Visible)
            {
                if (IsSoftKeyboardDisplayed||emojilayout.Visibility != ViewStates.Gone)
                {
                    HideSoftKeyboard();
                    emojilayout.Visibility = ViewStates.Gone;
                }
                recordLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                if (RecordVoiceWaveFile.IsRecording)
                {
                    CloseAudioRecord();
                }
                emojilayout.Visibility = ViewStates.Gone;
                recordLayout.Visibility = ViewStates.Gone;
            }
            if (mAdapter.ItemCount != 0)
            {
                mLayoutManager.ScrollToPosition(mAdapter.ItemCount - 1);
            }
        }
        /// <summary>
        /// Asks before dropping a running recording. Yes stops the recorder and its timer and puts
        /// the panel back to its start state (record button only, "00:00"), then hides it. Cancel
        /// keeps the panel open and closes the keyboard and the emoji panel.
        /// </summary>
        private void CloseAudioRecord()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);

            AlertDialog alertDialog = alert.Create();
            alertDialog.SetTitle(GetString(Resource.String.audio_recording_in_progress));
            alertDialog.SetIcon(Resource.Drawable.ic_info);
            alertDialog.SetMessage(GetString(Resource.String.audio_recording_in_progress_dialoge));
            alertDialog.SetButton(GetString(Resource.String.yes), (s, EventLog) =>
            {
                RecordVoiceWaveFile.IsRecording = false;
                _recordTimer.Stop();
                RecordVoiceWaveFile.StopRecording();
                chronometer.Text = "00:00";
                iv_play_recorded_voice.Visibility = ViewStates.Gone;
                iv_start_voice_record.Visibility = ViewStates.Visible;
                iv_send_recorded_voice.Visibility = ViewStates.Gone;
                iv_cancel_send_record.Visibility = ViewStates.Gone;
                recordLayout.Visibility = ViewStates.Gone;
                alertDialog.Dismiss();
            });
            alertDialog.SetButton2(GetString(Resource.String.cancel), (s, EventLog) =>
            {
                HideSoftKeyboard();
                recordLayout.Visibility = ViewStates.Visible;
                if (emojilayout.Visibility == ViewStates.Visible)
                {
                    emojilayout.Visibility = ViewStates.Gone;
                }
            });
            alertDialog.Show();
        
        }
        /// <summary>
        /// The record toggle. Checking it pauses any playback, starts a one-second timer from zero,
        /// and records on a new thread; audfilePath is set when RecordVoice returns. Unchecking it
        /// stops the recorder and timer, resets duration to 0, and swaps in the play, send and
        /// cancel buttons.
        /// </summary>
        private void IvStartVoiceRecordCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (e.IsChecked)
                {
                    if(mPlayer!=null && mPlayer.IsPlaying)
                    {
                        mPlayer.Pause();
                    }
                    RecordVoiceWaveFile.IsRecording = true;
                    _recordTimer = new System.Timers.Timer();
                    _recordTimer.Elapsed += DisplayTimeEvent;
                    _recordTimer.Interval = 1000;
                    duration = 0;
                    _recordTimer.Start();
                    // Recording runs off the UI thread because RecordVoice returns only when the
                    // recording ends. StopRecording in the unchecked branch or in CloseAudioRecord
                    // ends it.
                    new Thread(delegate ()
                    {
                        audfilePath = RecordVoiceWaveFile.RecordVoice(viewModel.FriendId);

                    }).Start();
                }
                else
                {
                    if (RecordVoiceWaveFile.IsRecording)
                    {
                        RecordVoiceWaveFile.IsRecording = false;
                        RecordVoiceWaveFile.StopRecording();
                        _recordTimer.Stop();
                        this.duration = 0;
                    }
                    iv_start_voice_record.Visibility = ViewStates.Gone;
                    iv_play_recorded_voice.Visibility = ViewStates.Visible;
                    iv_send_recorded_voice.Visibility = ViewStates.Visible;
                    iv_cancel_send_record.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Plays or pauses the recorded clip, but only while the recorder panel is visible. With
        /// duration at 0 a new player is prepared from audfilePath; otherwise the paused player
        /// resumes. A fresh timer continues the count from the current duration, so pause and
        /// resume keep one running total.
        /// </summary>
        private void IvPlayRecordedVoiceCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                if (recordLayout.Visibility == ViewStates.Visible)
                {
                    if (e.IsChecked)
                    {
                        if (duration == 0)
                        {
                            mPlayer = new MediaPlayer();
                            mPlayer.Reset();
                            mPlayer.SetDataSource(audfilePath);
                            mPlayer.Prepare();
                        }
                        mPlayer.Start();
                        _recordTimer = new System.Timers.Timer();
                        _recordTimer.Elapsed += DisplayTimeEvent;
                        _recordTimer.Interval = 1000;
                        _recordTimer.Start();
                        // The completion handler is removed before being added so it is attached
                        // once to the current player.
                        mPlayer.Completion -= OnPlayerCompletion;
                        mPlayer.Completion += OnPlayerCompletion;
                    }
                    else if (recordLayout.Visibility == ViewStates.Visible)
                    {
                        mPlayer.Pause();
                        _recordTimer.Stop();
                    }
                }
            }
            catch (IOException ex)
            {
            }
            catch (Exception ex)
            {
            }
        }

        private void OnSendRecordedVoiceClick(object sender, EventArgs e)
        {
            SendRecordedVoice(0);
        }

        private void OnSendRecordedVoiceLongClick(object sender, View.LongClickEventArgs e)
        {
            SendRecordedVoice(SharedUtils.EvaporateIntervalTime);
        }

        /// <summary>
        /// Sends the recording when the panel is open. Empty _fileDuration means the timer never
        /// ticked, so the file is deleted and the user is told to record first. Util.FileSizeCal
        /// returning true is handled as "file too large": a toast is shown and the file is deleted.
        /// Otherwise the audio type is chosen from friend type and vapor time, and public groups
        /// also pass friendId.
        /// </summary>
        private void SendRecordedVoice(int evaporateTime)
        {
            try
            {
                if (recordLayout.Visibility == ViewStates.Visible)
                {
                    // Playback is stopped and released first so the file is not in use while it is
                    // sent or deleted.
                    if (mPlayer != null && mPlayer.IsPlaying)
                    {
                        mPlayer.Stop();
                        mPlayer.Release();
                        mPlayer = null;
                    }
                    if (!string.IsNullOrEmpty(_fileDuration))
                    {
                        RunOnUiThread(() => CloseVoiceRecoredWindow());
                        bool isFileExists = Util.FileSizeCal(audfilePath);
                        if (isFileExists == false)
                        {
                            switch (currentFriendType)
                            {
                                case FriendType.User:
                                    // With evaporateTime 0 a user conversation sends Audio; any
                                    // other value sends PrivateAudio. The group branches follow
                                    // the same pattern with their own types.
                                    viewModel.MessageType = evaporateTime == 0 ? MessageType.Audio : MessageType.PrivateAudio;
                                    viewModel.SendAudioMessage(audfilePath, viewModel.MessageType, evaporateTime,"");
                                    break;
                                case FriendType.PrivateGroup:
                                    viewModel.MessageType = evaporateTime == 0 ? MessageType.GroupAudio : MessageType.GroupPrivateAudio;
                                    viewModel.SendAudioMessage(audfilePath, viewModel.MessageType, evaporateTime,"");
                                    break;
                                case FriendType.PublicGroup:
                                    viewModel.MessageType = evaporateTime == 0 ? MessageType.PublicGroupAudio : MessageType.PublicGroupPrivateAudio;
                                    viewModel.SendAudioMessage(audfilePath, viewModel.MessageType, evaporateTime, friendId);
                                    break;
                                default:
                                    viewModel.MessageType = evaporateTime == 0 ? MessageType.Audio : MessageType.PrivateAudio;
                                    viewModel.SendAudioMessage(audfilePath, viewModel.MessageType, evaporateTime,"");
                                    break;
                            }
                            // Clearing the duration text makes a second send without a new
                            // recording take the "record needed" path.
                            _fileDuration = string.Empty;
                            recordLayout.Visibility = ViewStates.Gone;
                            if (viewModel.Messages.Count > 0)
                            {
                                mRecyclerView.GetLayoutManager().ScrollToPosition(viewModel.Messages.Count - 1);
                            }
                        }
                        else if (isFileExists == true)
                        {
                            Toast.MakeText(this, GetString(Resource.String.file_greater), ToastLength.Short).Show();
                            if (File.Exists(audfilePath))
                            {
                                CloseVoiceRecoredWindow();
                                if (File.Exists(audfilePath))
                                {
                                    File.Delete(audfilePath);
                                }
                            }
                            return;
                        }
                    }
                    else
                    {
                        CloseVoiceRecoredWindow();
                        if (File.Exists(audfilePath))
                        {
                            File.Delete(audfilePath);
                        }
                        _fileDuration = string.Empty;
                        Toast.MakeText(this, GetString(Resource.String.record_needed), ToastLength.Short).Show();
                    }
                }
            }
            catch (Exception ex)
            {
                CloseVoiceRecoredWindow();
            }
        }
        /// <summary>
        /// Runs when playback reaches the end. Unchecking the toggle first lets its handler pause
        /// and stop the timer while mPlayer still exists. The player is then released and duration
        /// reset to 0, so the next play builds a new player from audfilePath.
        /// </summary>
        private void OnPlayerCompletion(object sender, EventArgs e)
        {
            try
            {
                iv_play_recorded_voice.Checked = false;
                if (mPlayer != null)
                {
                    mPlayer.Reset();
                    mPlayer.Release();
                    mPlayer = null;
                }
                _recordTimer.Stop();
                this.duration = 0;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Discards the recording. When the panel is open it is reset and hidden and the file is
        /// deleted, and any playback still running is stopped and released.
        /// </summary>
        private void OnCancelSendRecordClick(object sender, EventArgs e)
        {
            try
            {
                if (recordLayout.Visibility == ViewStates.Visible)
                {
                    CloseVoiceRecoredWindow();
                    File.Delete(audfilePath);
                    Toast.MakeText(this, GetString(Resource.String.voice_message_cancelled), ToastLength.Short).Show();
                }
                if (mPlayer != null && mPlayer.IsPlaying)
                {
                    mPlayer.Stop();
                    mPlayer.Release();
                    mPlayer = null;
                }
            }
            catch (Exception ex)
            {
                CloseVoiceRecoredWindow();
            }
        }

        /// <summary>
        /// Returns the recorder panel to its start state and hides it. If no timer has been created
        /// yet, the final Stop throws and the catch ends the method; by then the visible reset is
        /// already done.
        /// </summary>
        private void CloseVoiceRecoredWindow()
        {
            try
            {
                iv_start_voice_record.Visibility = ViewStates.Visible;
                iv_play_recorded_voice.Visibility = ViewStates.Gone;
                iv_send_recorded_voice.Visibility = ViewStates.Gone;
                iv_cancel_send_record.Visibility = ViewStates.Gone;
                chronometer.Text = "00:00";
                recordLayout.Visibility = ViewStates.Gone;
                _fileDuration = string.Empty;
                _recordTimer.Stop();
            }
            catch (Exception ex)
            {
            }
        }
        
        /// <summary>
        /// Timer tick. It counts seconds only while the recorder panel is visible. For example,
        /// duration 125 gives minutes 2 and seconds 5, shown as "02:05". System.Timers raises
        /// Elapsed on a pool thread, so the chronometer is updated through RunOnUiThread.
        /// </summary>
        void DisplayTimeEvent(object sender, ElapsedEventArgs e)
        {
            if (recordLayout.Visibility == ViewStates.Visible)
            {
                this.duration = this.duration + 1;
                var minutes = duration / 60;
                var seconds = duration % 60;
                _fileDuration = minutes.ToString("00") + ":" + seconds.ToString("00");
                RunOnUiThread(() => { chronometer.Text = _fileDuration; });
            }
        }
        public void HideSoftKeyboard()
        {
            InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            // The editor's window token identifies the window whose keyboard is closed.
            imm.HideSoftInputFromWindow(edMessageIdentifier.WindowToken, 0);
        }
        public void ShowSoftKeyboard(View view)
        {
            InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
            // The input method only opens for a focused view, so focus is requested before
            // ShowSoftInput.
            view.RequestFocus();
            imm.ShowSoftInput(view, 0);
        }
        protected override void OnStart()
        {
            base.OnStart();
            if (IsIntentSelected)
            {
                IsIntentSelected = false;
                Util.AskPasscode = false;
            }
        }
        /// <summary>
        /// With an empty editor, the button shown depends on call state and friend type. During an
        /// active or dialing call the send button shows. Users and public groups get the camera
        /// button, and private groups the send button; other types keep whatever is showing. With
        /// text present, send shows and a typing event is sent on every change.
        /// </summary>
        private void EdMessageIdentifier_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(edMessageIdentifier.Text.Trim()))
            {
                if (SharedUtils.CurrentCallState == CallState.InCall || SharedUtils.CurrentCallState == CallState.JingleDialing)
                {
                    ivRecord.Visibility = ViewStates.Gone;
                    ivSend.Visibility = ViewStates.Visible;
                }
                else
                {
                    switch (currentFriendType)
                    {
                        case FriendType.User:
                            ivRecord.Visibility = ViewStates.Visible;
                            ivSend.Visibility = ViewStates.Gone;
                            break;
                        case FriendType.PrivateGroup:
                            ivRecord.Visibility = ViewStates.Gone;
                            ivSend.Visibility = ViewStates.Visible;
                            break;
                        case FriendType.PublicGroup:
                            ivRecord.Visibility = ViewStates.Visible;
                            ivSend.Visibility = ViewStates.Gone;
                            break;
                    }
                }
                return;
            }
            ivRecord.Visibility = ViewStates.Gone;
            ivSend.Visibility = ViewStates.Visible;
            viewModel.IsTyping = true;
            viewModel.TypingEventCommand.Execute(null);
        }

        /// <summary>
        /// The action bar info area opens group info for private or public groups, and contact info
        /// for every other type. Nothing happens until the view model has loaded the friend.
        /// </summary>
        private void InfoLayout_Click(object sender, EventArgs e)
        {
            if (viewModel.Friend != null)
            {
                switch (viewModel.Friend.FriendType)
                {
                    case FriendType.PrivateGroup:
                        viewModel.GoToGroupInfoPageCommand.Execute(SelectionMode.PrivateGroup);
                        break;
                    case FriendType.PublicGroup:
                        viewModel.GoToGroupInfoPageCommand.Execute(SelectionMode.PublicGroup);
                        break;
                    default:
                        viewModel.GoToContactInfoPageCommand.Execute(friendId);
                        break;
                }
            }
        }

        /// <summary>
        /// View model notifications may come from any thread, so each one is handled on the UI
        /// thread. The property name chooses the UI update.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case "IsBusy":
                        // When loading ends, a saved scroll state is restored once if the user had
                        // tapped an item (ItemTapped). Otherwise the list jumps to the newest
                        // message.
                        if (!viewModel.IsBusy)
                        {
                            if (mListState != null && ItemTapped)
                            {
                                mLayoutManager.OnRestoreInstanceState(mListState);
                                mListState = null;
                                ItemTapped = false;
                            }
                            else
                            {
                                if (mAdapter != null)
                                {
                                    mLayoutManager.ScrollToPosition(mAdapter.ItemCount - 1);
                                }
                            }
                        }
                        break;
                    case "Friend":
                        // Friend data arrives after construction. Id, name, title and friend type
                        // are taken from it, the avatar is refreshed, and public groups get a
                        // membership check.
                        if (viewModel.Friend != null)
                        {
                            friendId = viewModel.Friend.UserId;
                            friendName = viewModel.Friend.DisplayName;
                            _ausernametv.Text = friendName;
                            viewModel.Title = friendName;
                            currentFriendType = viewModel.Friend.FriendType;

                            SetProfilePic();
                            if (currentFriendType == FriendType.PublicGroup)
                            {
                                CheckYouExistsInGroup();
                            }
                        }
                        break;
                    case "Messages":
                        mRecyclerView.GetLayoutManager().ScrollToPosition(viewModel.Messages.Count - 1);
                        break;
                    case "ErrorMessage":
                        // "Savednoteitem" is a sentinel value for a successful note save and
                        // becomes a toast. Any other error text is shown in a message dialog. The
                        // return only ends this lambda.
                        if (viewModel.ErrorMessage== "Savednoteitem")
                        {
                            messageDialog.SendToast(GetString(Resource.String.your_note_is_saved_successfully));
                            return;
                        }
                        messageDialog.SendMessage(viewModel.ErrorMessage);
                        break;

                    case "IsYouExistsinGroup":
                        if (currentFriendType == FriendType.PublicGroup)
                        {
                            if (viewModel.IsYouExistsinGroup)
                            {
                                sendLayout.Visibility = ViewStates.Visible;
                                if (radialFrame != null)
                                {
                                    radialFrame.Visibility = ViewStates.Visible;
                                }
                                if (menu != null)
                                {
                                    menu.FindItem(Resource.Id.menu_ajoin).SetVisible(true);
                                }
                            }
                            else
                            {
                                sendLayout.Visibility = ViewStates.Gone;
                                if (radialFrame != null)
                                {
                                    radialFrame.Visibility = ViewStates.Gone;
                                }
                                if (menu != null)
                                {
                                    menu.FindItem(Resource.Id.menu_ajoin).SetVisible(false);
                                }
                            }
                        }
                        break;
                    case "LastSeen":
                        _astatustv.Text = viewModel.LastSeen;
                        break;
                    case "UpdateUserTyping":
                        // Groups show who is typing, and one-to-one chats show only the typing
                        // text. UpdateStatus puts the normal status back 3 seconds later.
                        switch (viewModel.Friend.FriendType)
                        {
                            case FriendType.PublicGroup:
                            case FriendType.PrivateGroup:
                                _astatustv.Text = viewModel.UpdateUserTyping + " " + GetString(Resource.String.typing);
                                break;
                            default:
                                _astatustv.Text = GetString(Resource.String.typing);
                                break;
                        }
                        UpdateStatus(true);
                        break;
                    case "UpdateReplyUI":
                        ClearReplyMsgView();
                        break;
                    case "MessageDeletionForAllStatus":
                        Toast.MakeText(this, Resource.String.sent_delete_request, ToastLength.Short).Show();
                        break;
                    case "Title":
                        _ausernametv.Text = viewModel.Title;
                        break;
                    case "IsUserProfileChanged":
                        SetProfilePic();
                        break;
                }
            });
        }
        /// <summary>
        /// Starts a separate one-shot 3000 ms timer on each call, so with repeated typing events
        /// the status is reset 3 seconds after each one. The reset text is the group label for
        /// groups and the last-seen text otherwise.
        /// </summary>
        private void UpdateStatus(bool istyping)
        {
            System.Timers.Timer aTimer = new System.Timers.Timer();
            aTimer.Interval = 3000;
            aTimer.Enabled = true;
            aTimer.Elapsed += (sender, e) =>
            {
                RunOnUiThread(() =>
                {
                    switch (viewModel.Friend.FriendType)
                    {
                        case FriendType.PrivateGroup:
                            _astatustv.Text = GetString(Resource.String.private_group);
                            break;
                        case FriendType.PublicGroup:
                            _astatustv.Text = GetString(Resource.String.public_group);
                            break;
                        default:
                            _astatustv.Text = viewModel.LastSeen;
                            break;
                    }
                });
                // The timer disables and disposes itself after the first tick, which makes it fire
                // only once.
                aTimer.Enabled = false; aTimer.Stop(); aTimer.Dispose(); aTimer = null;
            };
            aTimer.Start();
        }

        /// <summary>
        /// Keeps the menu so other methods can toggle its items later; until this runs those
        /// methods find menu null and skip it. The paste item shows only when Util.Clipboard holds
        /// text, and the favourite icon reflects IsFavourite. The call item is hidden for devices
        /// and for public groups the user has not joined.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.menu = menu;
            base.OnCreateOptionsMenu(menu);
            MenuInflater inflater = MenuInflater;
            inflater.Inflate(Resource.Menu.conversationoptionmenu, menu);
            this.menu.FindItem(Resource.Id.menu_pase).SetVisible(false);
            if (Util.Clipboard == null || Util.Clipboard == "")
            {
                this.menu.FindItem(Resource.Id.menu_paste).SetVisible(false);
            }
            else
            {
                this.menu.FindItem(Resource.Id.menu_paste).SetVisible(true);
            }
            if (viewModel != null && viewModel.Friend != null)
            {
                if (viewModel.Friend.IsFavourite)
                {
                    this.menu.FindItem(Resource.Id.menu_favourite).SetIcon(Resource.Drawable.ic_favorite_on);
                    this.menu.FindItem(Resource.Id.menu_favourite).SetTitle(GetString(Resource.String.menu_favourite_status));
                }
                else
                {
                    this.menu.FindItem(Resource.Id.menu_favourite).SetIcon(Resource.Drawable.ic_favorite);
                    this.menu.FindItem(Resource.Id.menu_favourite).SetTitle(GetString(Resource.String.menu_favourite));
                }
                if (viewModel.Friend.FriendType == FriendType.Device)
                {
                    menu.FindItem(Resource.Id.menu_ajoin).SetVisible(false);
                }
                if (viewModel.Friend.FriendType== FriendType.PublicGroup)
                {
                    if (!viewModel.CheckYouExistsInGroup)
                    {
                        menu.FindItem(Resource.Id.menu_ajoin).SetVisible(false);
                    }
                    else
                    {
                        menu.FindItem(Resource.Id.menu_ajoin).SetVisible(true);
                    }
                }

            }

            return true;
        }
      
        /// <summary>
        /// Brings the screen up to date whenever it becomes visible. Names of 30 characters or more
        /// are cut to their first 25 plus "...", so a 32-character name shows 25 characters and the
        /// dots. Util.IsAppInChatView and ChatUserName record which conversation is open, and
        /// pending notifications are cleared when the background service is running.
        /// </summary>
        protected override void OnResume()
        {
            if (viewModel != null)
            {
                viewModel.OnAppearing();
                viewModel.IsContactInfo = false;
            }
            if (viewModel != null && viewModel.Friend!=null && viewModel.Friend.DisplayName != null)
            {
                if (viewModel.Friend.DisplayName.Length < 30 || string.IsNullOrEmpty(viewModel.Friend.DisplayName))
                {
                    _ausernametv.Text = viewModel.Friend.DisplayName;
                }
                else
                {
                    _ausernametv.Text = viewModel.Friend.DisplayName.Substring(0, 25) + "...";
                }
                viewModel.Title = viewModel.Friend.DisplayName;
            }
            Util.IsAppInChatView = true;
            Util.ChatUserName = friendId;
            if (LandatroBackgroundService.Instance != null)
            {
                LandatroApplication.NotificationService.ResetNotificationCount();
                LandatroApplication.NotificationService.ClearNotification();
            }

            // A pending file-track id, flagged as ready to send, produces one MessageReceived
            // report. Both values are then reset so the report is not sent again.
            if (Util.FileTrackId != string.Empty && Util.IsFileTrackEventSent)
            {
                var fileTrackInfo = Util.GetFileTrackInfo(Util.FileTrackId, TransactionType.MessageReceived);
                if (fileTrackInfo != null)
                {
                    viewModel.SendFileTrackInfoCommand.Execute(fileTrackInfo);
                }
                Util.IsFileTrackEventSent = false;
                Util.FileTrackId = string.Empty;
            }
            if (currentFriendType == FriendType.PublicGroup)
            {
                CheckYouExistsInGroup();
            }
            SetProfilePic();
            ClearReplyMsgView();
            // The reply banner is hidden on every resume, and base.OnResume runs after all of
            // this.
            base.OnResume();
        }
       
        /// <summary>
        /// Undoes the open-conversation markers set in OnResume and tells the view model the screen
        /// has gone.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            Util.IsAppInChatView = false;
            Util.ChatUserName = string.Empty;
            if (viewModel != null)
            {
                viewModel.OnDisappearing();
            }
        }
        protected override void OnStop()
        {
            // Runs the view model's dirty-message cleanup each time the screen stops being
            // visible.
            viewModel.RemoveDirtyMessagesCommand.Execute(null);
            base.OnStop();
        }
        /// <summary>
        /// Back is handled in steps. Non-empty editor text is first saved as a draft, even when the
        /// press only closes a panel. Then an open radial menu is closed, then an open emoji or
        /// record panel is closed (a running recording asks first). Only after that does the
        /// activity finish. Screens opened from a notification or a call go to the dashboard
        /// instead of returning to the previous screen.
        /// </summary>
        public override void OnBackPressed()
        {
            
            if (!string.IsNullOrEmpty(edMessageIdentifier.Text.Trim()) && !string.IsNullOrEmpty(friendId))
            {
                if (string.IsNullOrEmpty(viewModel.FriendId))
                {
                    viewModel.FriendId = friendId;
                }
                viewModel.Text = edMessageIdentifier.Text.Trim();
                // OnCreate restores this draft the next time the conversation opens, and then
                // deletes it.
                viewModel.SaveDraftMsgCommand.Execute(null);
            }
            if (radialMenu != null && radialMenu.IsOpen)
            {
                radialMenu.Close();
                return;
            }
            if (emojilayout.Visibility == ViewStates.Visible || recordLayout.Visibility == ViewStates.Visible)
            {
                if (RecordVoiceWaveFile.IsRecording)
                {
                    CloseAudioRecord();
                    return;
                }
                else if (emojilayout.Visibility == ViewStates.Visible)
                {
                    emojilayout.Visibility = ViewStates.Gone;
                }
                else
                {
                    recordLayout.Visibility = ViewStates.Gone;
                }
                return;
            }
            base.OnBackPressed();
            Util.IsAppInChatView = false;
            Util.ChatUserName = string.Empty;
            viewModel.IsContactInfo = false;
            if (_viewOpenedFrom.Equals("Notification") || _viewOpenedFrom.Equals("Call"))
            {
                Intent intent = new Intent(this, typeof(DashbaordActivity));
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
            }
        }
        #region  Last Seen
        public void LastSeenStatus()
        {
            // The view model fetches the value; it reaches the screen through the "LastSeen"
            // property change.
            viewModel.LastSeenTime();
        }
        #endregion
        /// <summary>
        /// Sets the passcode prompt again when the account uses one, because the pickers in
        /// OnActivityResult turn it off. It also removes every handler added to view model,
        /// permission, emoji, dialog and list events, and disposes the adapter's database
        /// notification token so it stops calling back into this screen.
        /// </summary>
        protected override void OnDestroy()
        {
            if (accSettings != null && accSettings.IsTurnPasscodeEnable)
            {
                Util.AskPasscode = true;
            }
            base.OnDestroy();
            if (viewModel != null)
            {
                ((GalaSoft.MvvmLight.ObservableObject)viewModel).PropertyChanged -= ViewModel_PropertyChanged;
                viewModel.OnClose();
            }
            Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
            AppPermissions.PermissionGranted -= AppPermissions_PermissionGranted;
            EmojiconsFragment.EmojiClicked -= EmojiconsFragment_EmojiClicked;
            EmojiconsFragment.EmojiconBackspaceClicked -= EmojiconsFragment_EmojiconBackspaceClicked;
            if (mRecyclerView != null)
            {
                mRecyclerView.LayoutChange -= MRecyclerView_LayoutChange;
            }
            if (mAdapter != null && mAdapter.realmNotificationToken != null)
            {
                mAdapter.realmNotificationToken.Dispose();
            }
        }

        /// <summary>
        /// Android can destroy this activity while the camera app is in front. The capture URI and
        /// file path are therefore saved so the takePictureId result can still locate the photo.
        /// The list scroll state is kept both in the bundle and in mListState.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (uri_cam != null && photoFile != null)
            {
                outState.PutString("CameraImageUri", uri_cam.ToString());
                outState.PutString("FilePath", photoFile.AbsolutePath);
            }
            mListState = mLayoutManager.OnSaveInstanceState();
            outState.PutParcelable(LIST_STATE, mListState);
        }
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            if (savedInstanceState.ContainsKey("CameraImageUri"))
            {
                uri_cam = Uri.Parse(savedInstanceState.GetString("CameraImageUri"));
            }
            if (savedInstanceState.ContainsKey("FilePath"))
            {
                photoFile = new Java.IO.File(savedInstanceState.GetString("FilePath"));
            }
            // The restored scroll state is applied by ViewModel_PropertyChanged once loading
            // finishes and an item tap is flagged.
            mListState = (IParcelable)savedInstanceState.GetParcelable(LIST_STATE);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_paste:
                    if (Util.Clipboard != "" || Util.Clipboard != null)
                    {
                        // Inserts the stored clipboard text at the cursor. For example, "hello
                        // world" with the cursor at 5 and clipboard "X" becomes "helloX world"
                        // with the cursor at 6. Clipboard and msg_text are then emptied and the
                        // paste item hidden, so each copy pastes once.
                        int cursorPosition = edMessageIdentifier.SelectionStart;
                        string existingText = edMessageIdentifier.Text;
                        string fstPart = existingText.Substring(0, cursorPosition);
                        string lstPart = existingText.Substring(cursorPosition);
                        edMessageIdentifier.Text = fstPart + Util.Clipboard + lstPart;
                        edMessageIdentifier.SetSelection(fstPart.Length + Util.Clipboard.Length);

                        msg_text = "";
                        Util.Clipboard = "";
                        menu.FindItem(Resource.Id.menu_paste).SetVisible(false);
                    }
                    else
                    {
                        menu.FindItem(Resource.Id.menu_paste).SetVisible(true);
                    }
                    return true;
                case Resource.Id.menu_ajoin:
                    // Calls need the microphone. Without it the request is made under the name
                    // "MicroPhone", which AppPermissions_PermissionGranted turns into MakeCall
                    // after a grant.
                    if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.RecordAudio) != (int)Permission.Granted)
                    {
                        AppPermissions.CheckAudioPermission(parentLayout, "MicroPhone");
                    }
                    else
                    {
                        if (Util.IsNetworkAvailable)
                        {
                            MakeCall();
                        }
                        else
                        {
                            messageDialog.SendToast(GetString(Resource.String.connection_is_required_check_network_settings));
                        }
                    }
                    return true;
                case Resource.Id.menu_favourite:
                    try
                    {
                        // The icon and title are flipped before the update command runs, so they
                        // show the state the toggle is about to set.
                        if (viewModel.Friend != null && !string.IsNullOrEmpty(friendId))
                        {
                            if (viewModel.Friend.IsFavourite)
                            {
                                menu.FindItem(Resource.Id.menu_favourite).SetIcon(Resource.Drawable.ic_favorite);
                                menu.FindItem(Resource.Id.menu_favourite).SetTitle(GetString(Resource.String.menu_favourite));
                            }
                            else
                            {
                                menu.FindItem(Resource.Id.menu_favourite).SetIcon(Resource.Drawable.ic_favorite_on);
                                menu.FindItem(Resource.Id.menu_favourite).SetTitle(GetString(Resource.String.menu_favourite_status));
                            }
                            viewModel.UpdateFavouriteUserCommand.Execute(null);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Starts a call only when none is active. One-to-one conversations call friendId directly.
        /// Groups with 1 to 10 members get a confirmation listing the member names, then a
        /// conference call. Larger groups get an alert whose Yes opens a member picker. A group
        /// with no members gets a toast.
        /// </summary>
        private void MakeCall()
        {
            if (SharedUtils.CurrentCallState == CallState.None)
            {
                switch (currentFriendType)
                {
                    case FriendType.PrivateGroup:
                    case FriendType.PublicGroup:
                        ObservableCollection<Friend> groupMemberList = viewModel.GetGroupMembers(friendId);
                        if (groupMemberList != null && groupMemberList.Count > 0)
                        {
                            if (groupMemberList.Count > 0 && groupMemberList.Count <= 10)
                            {
                                SelectedMembers = string.Empty;
                                selectedConferenceUsers = new List<string>();
                                foreach (var groupMember in groupMemberList)
                                {
                                    selectedConferenceUsers.Add(groupMember.UserId);
                                    // Names are joined with commas and the trailing comma is
                                    // trimmed. Members "A" and "B" give "A,B", which is appended
                                    // to the confirmation text and passed to the conference call.
                                    SelectedMembers = SelectedMembers + groupMember.DisplayName + ",";
                                }
                                if (!string.IsNullOrEmpty(SelectedMembers))
                                {
                                    SelectedMembers = SelectedMembers.TrimEnd(',');
                                }
                                string msg = GetString(Resource.String.initiate_call_participent_msg) + SelectedMembers;
                                messageDialog.SendConfirmation(msg, null, (ok =>
                                {
                                    if (ok)
                                    {
                                        viewModel.ExecuteConferenceCall(selectedConferenceUsers, SelectedMembers);
                                    }
                                }));
                            }
                            else if (groupMemberList.Count > 10)
                            {
                                string message_to_be_displayed = GetString(Resource.String.conference_max_msg);

                                // Util raises YesButtonClicked when the alert is confirmed. The
                                // handler is attached just once here and removes itself when it
                                // runs.
                                Util.DisplayAlertDialog(this, message_to_be_displayed, false, "", "");
                                Util.YesButtonClicked -= Util_YesButtonClicked;
                                Util.YesButtonClicked += Util_YesButtonClicked;
                            }
                            else
                            {
                                messageDialog.SendToast(GetString(Resource.String.no_participents_available_in_group_for_conference));
                            }
                        }
                        else
                        {
                            messageDialog.SendToast(GetString(Resource.String.no_participents_available_in_group_for_conference));
                        }
                        break;
                    default:
                        viewModel.MakeCallCommand.Execute(friendId);
                        break;
                }
            }
            else
            {
                messageDialog.SendToast(GetString(Resource.String.call_in_progress));
            }
        }
        /// <summary>
        /// Opens the conference member selection for this group, then detaches itself so a later
        /// alert does not trigger it again.
        /// </summary>
        private void Util_YesButtonClicked()
        {
            if (viewModel != null && viewModel.GroupMembersList != null && viewModel.Friend.UserId != null)
            {
                viewModel.ConferenceCallInGroupContactsSelectionViewCommand.Execute(viewModel.Friend.UserId);
            }
            Util.YesButtonClicked -= Util_YesButtonClicked;
            
        }
        #region ActionBar CallBacks-Copy,Forward,Note functionality
        /// <summary>
        /// Runs the chosen context action on the selected messages. The selection is read from
        /// sel_item positions (or _selectedMessages for tag, info and mention), and
        /// SelectedContextAction names the action for the view model. Every branch finishes the
        /// action mode, which triggers OnDestroyActionMode to clear the selection. Lists already
        /// captured by dialogs are separate objects and are unaffected.
        /// </summary>
        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            List<Message> SelectedItemsList = new List<Message>();
            viewModel.SelectedContextAction = string.Empty;
            switch (item.ItemId)
            {
                case Resource.Id.menu_item_delete:
                    try
                    {
                        foreach (SelectionItem sel_item in this.sel_item)
                        {
                            Message msg = viewModel.Messages[sel_item.item_pos];
                            SelectedItemsList.Add(msg);
                        }
                    }
                    catch (Exception) { }
                    if (SelectedItemsList != null && SelectedItemsList.Count > 0)
                    {
                        var deleteMenuItems = this.Resources.GetStringArray(Resource.Array.delete_messages_menu_items);

                        // Only local deletion is offered when any selected message was sent by
                        // someone else, any is already deleted, or the conversation is a device.
                        // The confirmation text gives the count for several messages and the
                        // conversation name for one.
                        bool deletedMsgStatus = SelectedItemsList.Any(f => f.Sender != ActorSystemRefs.ActiveAccount);
                        bool alreadyDeletedStatus = SelectedItemsList.Any(f => f.IsMessageDeleted);
                        if (deletedMsgStatus || alreadyDeletedStatus || viewModel.Friend.FriendType == FriendType.Device)
                        {
                            viewModel.SelectedContextAction = "DeleteMessages";
                            if (SelectedItemsList.Count>1)
                            {
                                messageDialog.CustomDialogConfirmation(string.Empty, $" Delete {SelectedItemsList.Count} messages ?", GetString(Resource.String.delete), new Action<bool>((obj) =>
                                {
                                    if (obj)
                                    {
                                        viewModel.DeleteMsgsCommand.Execute(SelectedItemsList);
                                    }
                                }));
                            }
                            else
                            {
                                messageDialog.CustomDialogConfirmation(string.Empty, "Delete message from "+ viewModel.Friend.DisplayName, GetString(Resource.String.delete), new Action<bool>((obj) =>
                                {
                                    if (obj)
                                    {
                                        viewModel.DeleteMsgsCommand.Execute(SelectedItemsList);
                                    }
                                }));
                            }
                        }
                        else
                        {
                            // For the user's own live messages, the option list chooses between
                            // index 0 (delete locally) and index 1 (delete for everyone). Index 1
                            // needs a network.
                            messageDialog.SelectOption("Delete message?", deleteMenuItems, (int obj) =>
                            {
                                switch (obj)
                                {
                                    case 0:
                                        viewModel.SelectedContextAction = "DeleteMessages";
                                        viewModel.DeleteMsgsCommand.Execute(SelectedItemsList);
                                        break;
                                    case 1:
                                        if (Util.IsNetworkAvailable)
                                        {
                                            viewModel.SelectedContextAction = "DeleteMessagesForAll";
                                            viewModel.DeleteMsgsForAllCommand.Execute(SelectedItemsList);
                                        }
                                        else
                                        {
                                            Toast.MakeText(this, GetString(Resource.String.connection_is_required_check_network_settings), ToastLength.Short).Show();
                                        }
                                        break;
                                }
                            });
                        }
                    }
                    mode.Finish();//Finish the context menu action
                    return true;
                case Resource.Id.menu_item_copy:
                    try
                    {
                        string displayName = string.Empty;
                        // Copy with several messages builds one tab-indented line per message,
                        // "[time] name: text", ending in a newline. A single message copies its
                        // bare text. Own messages are named after the account; others take
                        // friendName, the conversation's display name, which in groups is the
                        // group name.
                        msg_text = "";
                        foreach (SelectionItem sel_item in this.sel_item)
                        {
                            var msgItem = viewModel.Messages[sel_item.item_pos];
                            selected_text = viewModel.Messages[sel_item.item_pos].Text;
                            SelectedItemsList.Add(msgItem);
                           
                            var msgText = msgItem.Text;
                            string timestampString = string.Empty;
                            var timestampConverter = new Landatro.CSuite.SharedClient.Converters.TimestampConverter();
                            timestampString = timestampConverter.Convert(msgItem.CreatedAt);

                            #region "UserName"
                            
                            if (msgItem.Sender == ActorSystemRefs.ActiveAccount)
                            {
                                displayName = accSettings.DisplayName;
                            }
                            else if (friendId == null)
                            {
                                displayName = accSettings.DisplayName;
                            }
                            else if (!string.IsNullOrEmpty(friendName))
                            {
                                displayName = friendName;
                            }

                            #endregion
                            if (this.sel_item.Count() > 1)
                            {                             
                                msg_text += "\t[" + timestampString + "] " + displayName + ": " + selected_text + "\n";
                            }
                            else
                                msg_text = selected_text;

                            // The clipboard is overwritten on every pass, so after the loop it
                            // holds the full text, and the paste item becomes visible.
                            Util.Clipboard = msg_text;
                            if (Util.Clipboard != "" || Util.Clipboard != null)
                            {
                                menu.FindItem(Resource.Id.menu_paste).SetVisible(true);
                            }
                        }
                    }
                    catch (Exception) { }
                    mode.Finish();//Finish the context menu action
                    return true;
                case Resource.Id.menu_item_notes:
                    {
                        // Notes are built from the selected messages, in selection order, by
                        // SaveNoteItem.
                        foreach (SelectionItem sel_item in this.sel_item)
                        {
                            var msgItem = viewModel.Messages[sel_item.item_pos];
                            SelectedItemsList.Add(msgItem);
                        }
                        SaveNoteItem(SelectedItemsList);
                        mode.Finish();//Finish the context menu action
                        return true;
                    }
                case Resource.Id.menu_item_forward:
                    // Selected messages are added to the view model's forward list before the
                    // friend picker opens in Forward mode.
                    foreach (SelectionItem sel_item in this.sel_item)
                    {
                        var msgItem = viewModel.Messages[sel_item.item_pos];
                        viewModel.SelectedMessagesList.Add(msgItem);
                    }
                    viewModel.SelectFriendsCommand.Execute(SelectionMode.Forward);
                    if (_actionMode != null)
                    {
                        _actionMode.Finish();
                    }
                    return true;
                case Resource.Id.menu_item_Tag:
                    try
                    {
                        // Tag collects only untagged messages and UnTag only tagged ones; both go
                        // through the same command, told apart by SelectedContextAction.
                        foreach (var msg in _selectedMessages)
                        {
                            if (msg.IsTagged == false)
                            {
                                SelectedItemsList.Add(msg);
                            }
                        }
                        viewModel.SelectedContextAction = "TagMessages";
                        viewModel.TagMsgssActionCommand.Execute(SelectedItemsList);
                    }
                    catch (Exception)
                    {
                    }
                    mode.Finish();//Finish the context menu action
                    return true;
                case Resource.Id.menu_item_UnTag:
                    try
                    {
                        foreach (var msg in _selectedMessages)
                        {
                            if (msg.IsTagged == true)
                            {
                                SelectedItemsList.Add(msg);
                            }
                        }
                        viewModel.SelectedContextAction = "UnTagMessages";
                        viewModel.TagMsgssActionCommand.Execute(SelectedItemsList);
                    }
                    catch (Exception)
                    {
                    }
                    mode.Finish();//Finish the context menu action
                    return true;
                case Resource.Id.menu_item_Info:
                    {
                        try
                        {
                            // Info reads the first selected message. GetInfoMenuVisibilityState
                            // shows this item only when exactly one message is selected.
                            var selectedMsg = _selectedMessages[0];
                            viewModel.InfoMsgActionCommand.Execute(selectedMsg.MessageToken);
                        }
                        catch (Exception)
                        {
                        }
                        mode.Finish();
                        return true;
                    }
                case Resource.Id.menu_mentions:
                    {
                        // Puts the first selected message into the reply banner. This is the same
                        // path OnCreate uses to restore a reply draft.
                        if (_selectedMessages[0] != null)
                        {
                            LoadMentionsView(_selectedMessages[0]);
                        }
                        mode.Finish();//Finish the context menu action
                        return true;
                    }
                default:
                    return false;
            }
        }
        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            // Menu items are inflated here. OnPrepareActionMode and OnListItemSelect then show or
            // hide them.
            mode.MenuInflater.Inflate(Resource.Menu.menu_context, menu);
            return true;
        }
        /// <summary>
        /// Runs when the action mode closes, by a menu action or by the user. The adapter highlight
        /// and all selection lists are cleared, and the list is redrawn so no row stays marked.
        /// </summary>
        public void OnDestroyActionMode(ActionMode mode)
        {
            _actionMode = null;
            if (this != null)
            {
                RunOnUiThread(() =>
                {
                    mAdapter.NotifyDataSetChanged();
                });
            }
            sel_item.Clear();
            DateMsgList.Clear();
            mAdapter.RemoveSelection();
            _selectedMessages.Clear();
            forwardFilesCount = 0;
            _actionMode = null;
        }
        #endregion

        #region Editor Input Handling 
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            // Returning false leaves editor actions to the default handling, so the keyboard
            // action key sends nothing by itself.
            return false;
        }
        #endregion

        #region Global Layout Handling
        /// <summary>
        /// Detects the soft keyboard from the part of the root view hidden below the visible window
        /// frame. For example, a 2000 px root with a visible frame from 50 to 1200 hides 850 px,
        /// which is over 100, so the keyboard counts as shown. A frame from 50 to 2000 hides 50 px,
        /// so it does not. While recording or with emoji open, the keyboard is closed again so the
        /// panels do not stack.
        /// </summary>
        public void OnGlobalLayout()
        {
            Rect windowVisibleDisplayFrame = new Rect();
            parentLayout.GetWindowVisibleDisplayFrame(windowVisibleDisplayFrame);

            int screenHeight = parentLayout.RootView.Height;

            int heightDifference = screenHeight - (windowVisibleDisplayFrame.Bottom - windowVisibleDisplayFrame.Top);

            if (heightDifference > 100)
            {
                IsSoftKeyboardDisplayed = true;
                if (RecordVoiceWaveFile.IsRecording || emojilayout.Visibility == ViewStates.Visible)
                {
                    HideSoftKeyboard();
                }
            }
            else
            {
                IsSoftKeyboardDisplayed = false;
            }
        }
        #endregion

        /// <summary>
        /// Sets the context menu when the action mode is created or invalidated. Copy and tag
        /// visibility follow the last entry in sel_item. A deleted last message, or a device
        /// conversation, leaves only Delete. With an empty selection the last message stays null,
        /// the exception is caught, and the menu stays as inflated.
        /// </summary>
        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            bool isCopyHidden = false;
            Message lastSelectedMessage = null;
            contextMenu = menu;
            int lastSelectedPosition = 0;
            try
            {
                foreach (SelectionItem selection in sel_item)
                {
                    if (selection.item_type.HasFlag(MessageType.Text) && !selection.item_type.HasFlag(MessageType.Info))
                    {
                        isCopyHidden = false;
                    }
                    else
                    {
                        isCopyHidden = true;
                    }
                    lastSelectedMessage = viewModel.Messages[selection.item_pos];
                    lastSelectedPosition = selection.item_pos;
                }
                if (lastSelectedMessage.IsMessageDeleted || viewModel.Friend.FriendType == FriendType.Device)
                {
                    contextMenu.FindItem(Resource.Id.menu_item_delete).SetVisible(true);
                    contextMenu.FindItem(Resource.Id.menu_item_copy).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_item_UnTag).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_item_Tag).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_item_forward).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_item_notes).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_mentions).SetVisible(false);
                }
                else
                {
                    GetNoteMenuVisibilityState(sel_item);
                    if (viewModel.Friend.FriendType == FriendType.PublicGroup)
                    {
                        // Info is offered in public groups only for the user's own messages that
                        // have left the Local status.
                        if (viewModel.Messages[lastSelectedPosition].Sender == ActorSystemRefs.ActiveAccount && lastSelectedMessage.Status != MessageStatus.Local)
                        {
                            contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(true);
                        }
                        else
                        {
                            contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(false);
                        }
                    }
                    else
                    {
                        contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(false);
                    }
                    if (lastSelectedMessage != null && lastSelectedMessage.IsTagged)
                    {
                        menu.FindItem(Resource.Id.menu_item_UnTag).SetVisible(true);
                        menu.FindItem(Resource.Id.menu_item_Tag).SetVisible(false);
                    }
                    else
                    {
                        menu.FindItem(Resource.Id.menu_item_UnTag).SetVisible(false);
                        menu.FindItem(Resource.Id.menu_item_Tag).SetVisible(true);
                    }
                    if (isCopyHidden)
                    {
                        menu.FindItem(Resource.Id.menu_item_copy).SetVisible(false);
                    }
                    else
                    {
                        menu.FindItem(Resource.Id.menu_item_copy).SetVisible(true);
                    }
                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        #region Context menu button clicked
        private void ClearSelectedItems()
        {
            sel_item.Clear();
            forwardFilesCount = 0;
            DateMsgList.Clear();
            _selectedMessages.Clear();
        }
        /// <summary>
        /// Linear search for a message token among the loaded messages. It returns -1 when the
        /// token is not found, for example when the quoted message is outside the loaded list.
        /// </summary>
        private int GetAdapterItemPosition(string messageToken)
        {
            for (int i = 0; i < mAdapter.viewModel.Messages.Count; i++)
            {
                if (viewModel.Messages[i].MessageToken == messageToken)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion
        #region "Action mode operations"
        /// <summary>
        /// Touch handler for the editor and the radial items. Only a finger lift on the
        /// EmojiconEditText is acted on, recognised by its type name. If a panel is open, the lift
        /// closes it (a running recording asks first); otherwise it opens the keyboard. Returning
        /// false lets the view handle the touch as well, for example placing the cursor.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            MotionEventActions action = e.Action;
            switch (action)
            {
                case MotionEventActions.Up:
                    string refereclasstypevalue = v.GetType().Name;
                    if (refereclasstypevalue == "EmojiconEditText")
                    {
                        if (emojilayout.Visibility == ViewStates.Visible || recordLayout.Visibility == ViewStates.Visible)
                        {
                            if (RecordVoiceWaveFile.IsRecording)
                            {
                                CloseAudioRecord();
                            }
                            else
                            {
                                recordLayout.Visibility = ViewStates.Gone;
                            }
                            emojilayout.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            ShowSoftKeyboard(edMessageIdentifier);
                        }
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Toggles one row and keeps the action mode in step. The new selection state is read back
        /// from the adapter at that position, and the row is added to or removed from both mirror
        /// lists. Menu visibility is recomputed once the action mode menu exists. The mode starts
        /// at the first selection, ends when the count reaches 0, and shows the count as its title.
        /// For example, selecting rows 3 and 7 gives "2", and deselecting both finishes the mode.
        /// </summary>
        public void OnListItemSelect(int position)
        {
            try
            {
                Message message = viewModel.Messages[position];
                if (message != null && !message.Type.HasFlag(MessageType.Info) && !message.Type.HasFlag(MessageType.Device))
                {
                    bool selectedItemStatus = false;
                    MessageType item_type;
                    string item_msg_token = "";
                    Message selectedMsg = null;
                    mAdapter.ToggleSelection(position);
                    var sparseBooleanArray = mAdapter.GetSelectedIds();
                    selectedItemStatus = sparseBooleanArray.Get(position);
                    item_type = viewModel.Messages[position].Type;
                    item_msg_token = viewModel.Messages[position].MessageToken;
                    selectedMsg = viewModel.Messages[position];
                    SelectionItem item = new SelectionItem { item_pos = position, item_type = item_type, item_msg_token = item_msg_token };
                    if (selectedItemStatus)
                    {
                        sel_item.Add(item);
                        _selectedMessages.Add(selectedMsg);
                    }
                    else
                    {
                        // Removal is by position, so every entry for this row leaves sel_item.
                        sel_item.RemoveAll(delegate (SelectionItem s) { return s.item_pos == position; });
                        _selectedMessages.Remove(selectedMsg);
                    }
                    bool alreadyDeletedStatus = _selectedMessages.Any(f => f.IsMessageDeleted);
                    if (contextMenu != null)
                    {
                        if (alreadyDeletedStatus || viewModel.Friend.FriendType == FriendType.Device)
                        {
                            contextMenu.FindItem(Resource.Id.menu_item_delete).SetVisible(true);
                            contextMenu.FindItem(Resource.Id.menu_item_copy).SetVisible(false);
                            contextMenu.FindItem(Resource.Id.menu_item_UnTag).SetVisible(false);
                            contextMenu.FindItem(Resource.Id.menu_item_Tag).SetVisible(false);
                            contextMenu.FindItem(Resource.Id.menu_item_forward).SetVisible(false);
                            contextMenu.FindItem(Resource.Id.menu_item_notes).SetVisible(false);
                            contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(false);
                            contextMenu.FindItem(Resource.Id.menu_mentions).SetVisible(false);
                        }
                        else
                        {
                            GetNoteMenuVisibilityState(sel_item);
                            GetTagMenuVisibilityState(_selectedMessages);
                            GetForwordMenuVisibilityState(sel_item);
                            GetCopyMenuVisibilityState(_selectedMessages);
                            GetInfoMenuVisibilityState(_selectedMessages, position);
                        }
                    }
                    int sel_Item_count = mAdapter.GetSelectedCount();
                    if (sel_Item_count > 0 && _actionMode == null)
                    {
                        _actionMode = StartActionMode(this);
                    }
                    else if (sel_Item_count <= 0 && _actionMode != null)
                        _actionMode.Finish();
                    if (_actionMode != null)
                        _actionMode.Title = mAdapter.GetSelectedCount().ToString();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Info and reply ("mentions") apply only to a single selected message. Info is shown for
        /// the user's own non-Local messages in public or dynamic groups, reply for any single
        /// message, and both are hidden when several messages are selected.
        /// </summary>
        public void GetInfoMenuVisibilityState(List<Message> items, int position)
        {
            if (contextMenu != null)
            { 
                if (items.Count == 1)
                {
                    if (viewModel.Messages[position].Sender == ActorSystemRefs.ActiveAccount && items[0].Status != MessageStatus.Local)
                    {
                        if (viewModel.Friend.FriendType == FriendType.PublicGroup || viewModel.Friend.FriendType == FriendType.DynamicGroup)
                        {
                            contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(true);
                        }
                        contextMenu.FindItem(Resource.Id.menu_mentions).SetVisible(true);
                    }
                    else
                    {
                        contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(false);
                        contextMenu.FindItem(Resource.Id.menu_mentions).SetVisible(true);

                    }
                }
                else
                {
                    contextMenu.FindItem(Resource.Id.menu_item_Info).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_mentions).SetVisible(false);
                }
            }
        }
        /// <summary>
        /// Notes are allowed only when every selected item is text or image, with at most one
        /// image. Two texts and one image allow a note; two images, or any video, hide it.
        /// </summary>
        private void GetNoteMenuVisibilityState(List<SelectionItem> items)
        {
            if (contextMenu != null)
            {
                contextMenu.FindItem(Resource.Id.menu_item_notes).SetVisible(true);
                List<SelectionItem> mediaList = items.Where(x => x.item_type.HasFlag(MessageType.Image)).ToList();
                if (mediaList.Count > 1)
                {
                    contextMenu.FindItem(Resource.Id.menu_item_notes).SetVisible(false);
                    return;
                }
                foreach (SelectionItem item in items)
                {
                    if (!(item.item_type.HasFlag(MessageType.Text) || item.item_type.HasFlag(MessageType.Image)))
                    {
                        contextMenu.FindItem(Resource.Id.menu_item_notes).SetVisible(false);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Tag is offered while any selected message is untagged, and UnTag only when all are
        /// tagged. One tagged plus one untagged message therefore shows Tag.
        /// </summary>
        private void GetTagMenuVisibilityState(List<Message> items)
        {
            if (contextMenu != null)
            {
                contextMenu.FindItem(Resource.Id.menu_item_UnTag).SetVisible(false);
                var nonTagged = items.Where(x => x.IsTagged == false).ToList();
                if (nonTagged.Count > 0)
                {
                    contextMenu.FindItem(Resource.Id.menu_item_Tag).SetVisible(true);
                    contextMenu.FindItem(Resource.Id.menu_item_UnTag).SetVisible(false);
                }
                else
                {
                    contextMenu.FindItem(Resource.Id.menu_item_Tag).SetVisible(false);
                    contextMenu.FindItem(Resource.Id.menu_item_UnTag).SetVisible(true);
                }
            }
        }
        /// <summary>
        /// Forwarding is hidden when more than five selected items are something other than text,
        /// location or contact. Five images keep it visible, and six hide it.
        /// </summary>
        private void GetForwordMenuVisibilityState(List<SelectionItem> items)
        {
            if (contextMenu != null)
            {
                contextMenu.FindItem(Resource.Id.menu_item_forward).SetVisible(true);
                List<SelectionItem> mediaList = items.Where(x => !x.item_type.HasFlag(MessageType.Text) && !x.item_type.HasFlag(MessageType.Location) && !x.item_type.HasFlag(MessageType.Contact)).ToList();
                if (mediaList.Count > 5)
                {
                    contextMenu.FindItem(Resource.Id.menu_item_forward).SetVisible(false);
                    return;
                }
            }
        }
        /// <summary>
        /// Copy is offered only when exactly one selected message is plain text (text flag, and not
        /// Info, Contact or Location). Two selected texts hide it here.
        /// </summary>
        private void GetCopyMenuVisibilityState(List<Message> msgList)
        {
            if (contextMenu != null)
            {
                var list = msgList.Where(x => x.Type.HasFlag(MessageType.Text) && !x.Type.HasFlag(MessageType.Info) && !x.Type.HasFlag(MessageType.Contact) && !x.Type.HasFlag(MessageType.Location));
                if (list.Count() == 1)
                {
                    contextMenu.FindItem(Resource.Id.menu_item_copy).SetVisible(true);
                }
                else
                {
                    contextMenu.FindItem(Resource.Id.menu_item_copy).SetVisible(false);
                }
            }
        }
        #endregion
        #region Radial menu attachment 
        /// <summary>
        /// Builds the attachment radial menu in three layers. Top items are Attachment, File Lock,
        /// Vapor and Doodle Message. The seven source items sit under Items[0], and the vapor times
        /// under Items[2]. Each source view gets its list index as Id, and Imageview_Click maps
        /// that Id back through SelectedAttachItem, so itemsText, imageResources and that switch
        /// must stay in the same order.
        /// </summary>
        public Android.Views.View GetRadialMenuContent(Context context)
        {
            
            String[] attachmentsText = { "Attachment", "File Lock", "Vapor", "Doodle Message" };
            String[] itemsText = { "Gallery", "Camera", "Audio", "Video", "Files", "Location", "Contact" };
            String[] time = { "30 sec", "1 min", "5 min", "15 min", "30 min", "1 hour" };

            int[] attachmentImageResources = { Resource.Drawable.ic_unselected_attachment, Resource.Drawable.ic_attachment_lock, Resource.Drawable.ic_radial_vapor, Resource.Drawable.ic_attachment_writeover };
            int[] imageResources = { Resource.Drawable.ic_attachment_gallery, Resource.Drawable.ic_attachment_camera, Resource.Drawable.ic_attachment_audio, Resource.Drawable.ic_attachment_video, Resource.Drawable.ic_attachment_files, Resource.Drawable.ic_attachment_location, Resource.Drawable.ic_attachment_contact };
            radialFrame = new FrameLayout(this);
            radialFrame.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            radialMenu = new Syncfusion.SfRadialMenu.Android.SfRadialMenu(this);
            radialMenu.OuterRimColor = Color.Transparent;

            for (int i = 0; i < attachmentsText.Length; i++)
            {
                ImageView attachedImage = new ImageView(this);
                attachedImage.Id = i;
                attachedImage.SetImageResource(attachmentImageResources[i]);
                Syncfusion.SfRadialMenu.Android.SfRadialMenuItem item = new Syncfusion.SfRadialMenu.Android.SfRadialMenuItem(context)
                {
                    View = attachedImage,
                    ItemWidth = 30,
                    ItemHeight = 30,
                    Text = attachmentsText[i],
                };
                // Top-level taps go to Item_ItemTapped, which reacts only to File Lock and Doodle
                // Message.
                item.ItemTapped += Item_ItemTapped;
                radialMenu.Items.Add(item);
            }
            for (int i = 0; i < itemsText.Length; i++)
            {
                ImageView attachedImage = new ImageView(this);
                attachedImage.Id = i;
                attachedImage.SetImageResource(imageResources[i]);
                Syncfusion.SfRadialMenu.Android.SfRadialMenuItem item = new Syncfusion.SfRadialMenu.Android.SfRadialMenuItem(context)
                {
                    View = attachedImage,
                    ItemWidth = 30,
                    ItemHeight = 30,
                    Text = itemsText[i],
                };
                // Source items react to clicks on their image views: a short click sends with no
                // vapor time, a long click with the current interval.
                attachedImage.Click += Imageview_Click;
                attachedImage.LongClick += Imageview_LongClick;
                item.SetOnTouchListener(this);
                radialMenu.Items[0].Items.Add(item);
            }
            // Seconds matching each label in time, by index. The entry equal to
            // SharedUtils.EvaporateIntervalTime is drawn green when the menu is built; for
            // example, 300 marks "5 min".
            var seconds = new int[] { 30, 60, 300,900,1800,3600 };
            for (int i = 0; i < time.Length; i++)
            {
                var color = Color.White;
                if(seconds[i] == SharedUtils.EvaporateIntervalTime)
                {
                    color = Color.Green;
                }
                Syncfusion.SfRadialMenu.Android.SfRadialMenuItem item = new Syncfusion.SfRadialMenu.Android.SfRadialMenuItem(context)
                {
                    TextSize = 12,
                    TextColor = color,
                    TextTypeFace = Typeface.DefaultBold,
                    Text = time[i],
                   
                };

                // Each vapor item's Text is matched in Item_vapor_time_ItemTapped, so the labels
                // there must match this array.
                item.ItemTapped += Item_vapor_time_ItemTapped;
                radialMenu.Items[2].Items.Add(item);
            }
            radialMenu.RimRadius = 100;
            radialMenu.SelectionColor = Color.LightGray;
            int color2 = ContextCompat.GetColor(this, Resource.Color.brand_second_tint);
            radialMenu.RimColor = new Color(color2);
            radialMenu.CenterButtonRadius = 40;
            radialMenu.SeparatorThickness = 1;
            radialMenu.CenterButtonBackground = Color.ParseColor("#90FFFFFF");
            radialFrame.AddView(radialMenu);
            ImageView centerImage = new ImageView(this);
            centerImage.SetImageResource(Resource.Drawable.ic_radial_attachment);
            radialMenu.CenterButtonView = centerImage;
            ImageView centerBackImage = new ImageView(this);
            centerBackImage.SetImageResource(Resource.Drawable.ic_back_button);
            radialMenu.CenterButtonBackIcon = centerBackImage;
            radialMenu.EnableRotation = true;
            radialMenu.IsDragEnabled = true;
            return radialFrame;
        }
        /// <summary>
        /// The clicked view's Id is its index in the attachment list, which SelectedAttachItem
        /// turns into a source name. No vapor time is used.
        /// </summary>
        private void Imageview_Click(object sender, EventArgs e)
        {
            var senderId = sender as View;
            radialMenu.Close();
            SelectedAttachItem(senderId.Id, 0);
        }
        private void Imageview_LongClick(object sender, View.LongClickEventArgs e)
        {
            var senderId = sender as View;
            radialMenu.Close();
            // Long click uses the current vapor interval, except for "landatrosupport", which
            // sends normally.
            if (friendId == "landatrosupport")
            {
                SelectedAttachItem(senderId.Id, 0);
                return;
            }
            SelectedAttachItem(senderId.Id, SharedUtils.EvaporateIntervalTime);
        }
        /// <summary>
        /// Maps an attachment index (0 to 6) to its source name. Any other index leaves the name
        /// empty, and RadialMenuAttachmentItemsSelection's default branch then does nothing.
        /// </summary>
        private void SelectedAttachItem(int id,int evaporateTime)
        {
            var radialMenuAttach = string.Empty;
            switch (id)
            {
                case 0:
                    radialMenuAttach = "Gallery";
                    break;
                case 1:
                    radialMenuAttach = "Camera";
                    break;
                case 2:
                    radialMenuAttach = "Audio";
                    break;
                case 3:
                    radialMenuAttach = "Video";
                    break;
                case 4:
                    radialMenuAttach = "Files";
                    break;
                case 5:
                    radialMenuAttach = "Location";
                    break;
                case 6:
                    radialMenuAttach = "Contact";
                    break;
                default:
                    break;
            }
            RadialMenuAttachmentItemsSelection(radialMenuAttach, evaporateTime);
        }

        /// <summary>
        /// Opens the chosen source. Each branch closes the radial menu and checks the permission
        /// the source needs. A missing permission is requested together with the vapor time, so
        /// AppPermissions_PermissionGranted can resume the action after a grant. Location passes
        /// when either coarse or fine location is granted.
        /// </summary>
        private void RadialMenuAttachmentItemsSelection(string itemType,int evaporateTime)
        {
            
            switch (itemType)
            {
                case "Gallery":
                    try
                    {
                        radialMenu.Close();
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != (int)Permission.Granted)
                        {
                            AppPermissions.CheckStoragePermission(parentLayout, "Storage", evaporateTime);
                            return;
                        }
                        LoadGallery(evaporateTime);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, GetString(Resource.String.error_occured_while_uploading_media_from_galley), ToastLength.Short).Show();
                    }

                    break;
                case "Camera":
                    try
                    {
                        radialMenu.Close();
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) != (int)Permission.Granted)
                        {
                            AppPermissions.CheckCameraPermission(parentLayout, "Camera", evaporateTime);
                            return;
                        }
                        OpenCamera(evaporateTime);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, GetString(Resource.String.camera_not_available), ToastLength.Short).Show();
                    }

                    break;
                case "Audio":
                    try
                    {
                        radialMenu.Close();
                        // "Audio" opens the recorder panel, not the audio library. The vapor time
                        // is not used here; the send click or long click in the panel decides it.
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.RecordAudio) != (int)Permission.Granted)
                        {
                            AppPermissions.CheckAudioPermission(parentLayout, "RecordAudio");
                            return;
                        }
                        OpenRecordAudio();
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, GetString(Resource.String.audio_not_available), ToastLength.Short).Show();
                    }

                    break;
                case "Video":
                    try
                    {
                        radialMenu.Close();
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) != (int)Permission.Granted)
                        {
                            AppPermissions.CheckCameraPermission(parentLayout, "Video", evaporateTime);
                            return;
                        }
                        // Video capture is refused during an active or dialing call. The break
                        // leaves the switch without opening the recorder.
                        if (SharedUtils.CurrentCallState == CallState.InCall || SharedUtils.CurrentCallState == CallState.JingleDialing)
                        {
                            Toast.MakeText(this, GetString(Resource.String.vediocall_inprogress), ToastLength.Short).Show();
                            break;
                        }
                        OpenVideoRecorder(evaporateTime);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, GetString(Resource.String.video_not_available), ToastLength.Short).Show();
                    }
                    break;
                case "Files":
                    try
                    {
                        radialMenu.Close();
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != (int)Permission.Granted)
                        {
                            AppPermissions.CheckStoragePermission(parentLayout, "Storage", evaporateTime);
                            return;
                        }
                        OpenFilesLibary(evaporateTime);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, GetString(Resource.String.files_not_available), ToastLength.Short).Show();
                    }
                    break;
                case "Location":
                    try
                    {
                        radialMenu.Close();
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessCoarseLocation) != (int)Permission.Granted && ContextCompat.CheckSelfPermission(this, Manifest.Permission.AccessFineLocation) != (int)Permission.Granted)
                        {
                            AppPermissions.CheckLocationPermission(parentLayout, "Location", evaporateTime);
                            return;
                        }
                        viewModel.LoadLocationMessageCommand.Execute(evaporateTime);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, GetString(Resource.String.location_not_available), ToastLength.Short).Show();
                    }

                    break;
                case "Contact":
                    try
                    {
                        radialMenu.Close();
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadContacts) != (int)Permission.Granted)
                        {
                            AppPermissions.CheckContactsPermission(parentLayout, "Contacts", evaporateTime);
                            return;
                        }
                        OpenContacts(evaporateTime);
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this, GetString(Resource.String.error_occured_while_reading_contacts), ToastLength.Short).Show();                        
                    }
                    break;
                default:
                    break;
            }
                            
        }
        /// <summary>
        /// Only File Lock and Doodle Message act here: they show a message and close the menu.
        /// Other top-level items get no action from this handler.
        /// </summary>
        void Item_ItemTapped(object sender, Syncfusion.SfRadialMenu.Android.RadialMenuItemTappedEventArgs e)
        {
            var radialMenuText = (sender as Syncfusion.SfRadialMenu.Android.SfRadialMenuItem).Text;
            if (radialMenuText.Equals("File Lock"))
            {
                Toast.MakeText(this,GetString(Resource.String.file_lick_message),ToastLength.Short).Show();
                radialMenu.Close();
            }
            else if (radialMenuText.Equals("Doodle Message"))
            {
                Toast.MakeText(this, GetString(Resource.String.doodle_message_message), ToastLength.Short).Show();
                radialMenu.Close();
            }
        }
        /// <summary>
        /// Each launcher stores the vapor time in selectedItemEvaporateTime before starting its
        /// activity, because OnActivityResult receives only the request code.
        /// </summary>
        private void OpenContacts(int evaporateTime)
        {
            selectedItemEvaporateTime = evaporateTime;
            // The picker lists phone-number rows, so the result URI points at one number of one
            // contact.
            Intent contactPickerIntent = new Intent(Intent.ActionPick, Android.Provider.ContactsContract.CommonDataKinds.Phone.ContentUri);
            StartActivityForResult(contactPickerIntent, readContactId);
        }
      
        private void LoadGallery(int evaporateTime)
        {
            selectedItemEvaporateTime = evaporateTime;

            Intent intent = new Intent();
            intent.SetAction(Intent.ActionGetContent);
            String[] mimetypes = { "image/*", "video/*" };
            intent.SetType("*/*");
            intent.PutExtra(Intent.ExtraMimeTypes, mimetypes);
            StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), selectPhotoId);
            
        }
        
        /// <summary>
        /// Starts photo capture into a file prepared by Util.GetPhotoFileUri. The camera gets a
        /// FileProvider content URI whose authority is the package name, along with read
        /// permission. The result intent carries no file, so OnActivityResult reads photoFile and
        /// uri_cam instead.
        /// </summary>
        private void OpenCamera(int evaporateTime)
        {
            try
            {
                selectedItemEvaporateTime = evaporateTime;
                Intent intent = new Intent(MediaStore.ActionImageCapture);
                camFileName = String.Format("IMG_SM{0}", Util.GetDateFileFormat);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                photoFile = Util.GetPhotoFileUri(camFileName);
                if (photoFile != null)
                {
                    uri_cam = FileProvider.GetUriForFile(ApplicationContext, ApplicationContext.PackageName, photoFile);
                    intent.PutExtra(MediaStore.ExtraOutput, uri_cam);
                    StartActivityForResult(intent, takePictureId);
                }
                else
                {
                    Toast.MakeText(this, GetString(Resource.String.error_occured), ToastLength.Short).Show();
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void OpenAudioLibrary(int evaporateTime)
        {
            selectedItemEvaporateTime = evaporateTime;
            Intent intent = new Intent(Intent.ActionPick, MediaStore.Audio.Media.ExternalContentUri);
            StartActivityForResult(intent, selectAudioId);
        }
        /// <summary>
        /// Same flow as OpenCamera, for video. If the capture is cancelled, OnActivityResult
        /// deletes the prepared videoFile.
        /// </summary>
        private void OpenVideoRecorder(int evaporateTime)
        {
            selectedItemEvaporateTime = evaporateTime;
            Intent intent = new Intent(MediaStore.ActionVideoCapture);
            camViedoFileName = String.Format("VID_SM{0}", Util.GetDateFileFormat);
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            videoFile = Util.GetVideoFileUri(camViedoFileName);
            if (videoFile != null)
            {
                uri_cam_video = FileProvider.GetUriForFile(ApplicationContext, ApplicationContext.PackageName, videoFile);
                intent.PutExtra(MediaStore.ExtraOutput, uri_cam_video);
                StartActivityForResult(intent, takeVideoId);
            }
            else
            {
                Toast.MakeText(this, GetString(Resource.String.error_occured), ToastLength.Short).Show();
            }
        }
        private void OpenFilesLibary(int evaporateTime)
        {
            selectedItemEvaporateTime = evaporateTime;
            Intent intent = new Intent(Intent.ActionGetContent);
            intent.SetType("*/*");
            // Accepts any file type. OnActivityResult may convert Word and Excel files to PDF
            // before sending.
            StartActivityForResult(intent, selectFileId);
        }
        /// <summary>
        /// Turns a vapor menu label into seconds and stores it through the view model. For example,
        /// "15 min" gives 900. A label not listed falls back to 60 seconds.
        /// </summary>
        void Item_vapor_time_ItemTapped(object sender, Syncfusion.SfRadialMenu.Android.RadialMenuItemTappedEventArgs e)
        {
            var vapor_time = (sender as Syncfusion.SfRadialMenu.Android.SfRadialMenuItem).Text;
            int evaporateTime = 0;
            switch (vapor_time)
            {
                case "30 sec":
                    evaporateTime = 30;
                    Toast.MakeText(this, GetString(Resource.String.evapor_time_vapor_mode_set_to)+": 30 sec", ToastLength.Short).Show();
                    break;
                case "1 min":
                    evaporateTime = 60;
                    Toast.MakeText(this, GetString(Resource.String.evapor_time_vapor_mode_set_to)+": 1 min", ToastLength.Short).Show();
                    break;
                case "5 min":
                    evaporateTime = 300;
                    Toast.MakeText(this, GetString(Resource.String.evapor_time_vapor_mode_set_to)+": 5 min", ToastLength.Short).Show();
                    break;
                case "15 min":
                    evaporateTime = 900;
                    Toast.MakeText(this, GetString(Resource.String.evapor_time_vapor_mode_set_to)+": 15 min", ToastLength.Short).Show();
                    break;
                case "30 min":
                    evaporateTime = 1800;
                    Toast.MakeText(this, GetString(Resource.String.evapor_time_vapor_mode_set_to)+": 30 min", ToastLength.Short).Show();
                    break;
                case "1 hour":
                    evaporateTime = 3600;
                    Toast.MakeText(this, GetString(Resource.String.evapor_time_vapor_mode_set_to)+": 1 hour", ToastLength.Short).Show();
                    break;
                default:
                    evaporateTime = 60;
                    Toast.MakeText(this, GetString(Resource.String.evapor_time_vapor_mode_set_to)+": 60 sec", ToastLength.Short).Show();
                    break;
            }
            viewModel.SetEvaporateTimeCommand.Execute(evaporateTime);
            radialMenu.Close();
            radialMenu.RefreshDrawableState();
        }
        #endregion

        /// <summary>
        /// One handler for every picker and capture result, told apart by request code. A cancelled
        /// result only cleans up a prepared video file. Successful results follow one pattern:
        /// resolve a real path, reject oversized files (Util.FileSizeCal true), copy into the
        /// conversation's directory under a unique name, and hand the copy to the view model with
        /// selectedItemEvaporateTime.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if(resultCode == Result.Canceled)
            {
                // Every result path turns Util.AskPasscode off; OnDestroy turns it on again for
                // accounts with a passcode.
                Util.AskPasscode = false;
                if ((requestCode == takePictureId || requestCode == takeVideoId))
                {
                    if (uri_cam_video != null && uri_cam_video.Path != null)
                    {
                        if (videoFile != null)
                            Util.DeleteLocalDirectory(videoFile.AbsolutePath, true);
                    }

                }
            }
            else
            {
                switch (requestCode)
                {
                    case selectPhotoId:
                        Util.AskPasscode = false;
                        // A resultCode of -1 is Result.Ok.
                        if ((int)resultCode == -1 && data != null && data.Data != null)
                        {
                            var mime_type = Util.GetMimeType(this, data.Data);
                            if (mime_type != null && mime_type.StartsWith("image", StringComparison.Ordinal))
                            {
                                // The URI path is used directly when it names an existing file;
                                // otherwise Util.GetRealPath resolves the content URI to a path.
                                string imagePath = data.Data.Path;
                                bool isFileExists = File.Exists(imagePath);
                                if (!isFileExists)
                                {
                                    imagePath = Util.GetRealPath(this, data.Data);
                                }
                                if (!string.IsNullOrEmpty(imagePath))
                                {
                                    try
                                    {
                                        bool isFileExists2 = Util.FileSizeCal(imagePath);
                                        if (isFileExists2 == false)
                                        {
                                            var fileNameWithExtn = Path.GetFileName(imagePath);
                                            Java.IO.File uploadimagesDir = new Java.IO.File(SharedUtils.LocalFileDirectory(viewModel.Friend.UserId, fileNameWithExtn, ActorSystemRefs.ActiveAccount));
                                            // The copy goes under the conversation's local
                                            // directory with a unique name, so picking the same
                                            // file twice does not overwrite the first copy.
                                            var newFilePath = SharedUtils.GetUniqueFilePath(uploadimagesDir.AbsolutePath);
                                            if (!string.IsNullOrEmpty(newFilePath))
                                            {
                                                System.IO.File.Copy(imagePath, newFilePath);
                                                viewModel.FilePath = newFilePath;
                                                viewModel.MessageType = Landatro.CSuite.Core.Requests.MessageType.Image;
                                                // The thumbnail is scaled to 50 by 50 and stored as
                                                // PNG; PNG is lossless, so the quality value 80 has
                                                // no effect. The send confirmation uses the vapor
                                                // time saved by LoadGallery.
                                                var thumb = Util.GetScaledBitmapImage(newFilePath, 50, 50);
                                                if (thumb != null)
                                                {
                                                    var stream = new MemoryStream();
                                                    thumb.Compress(Bitmap.CompressFormat.Png, 80, stream);
                                                    viewModel.Thumbnail = stream.ToArray();
                                                    var resolution = Util.GetImageResolution(newFilePath);
                                                    viewModel.Resolution = resolution;
                                                    viewModel.FileSendConfirmCommand.Execute(selectedItemEvaporateTime);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            Toast.MakeText(this, GetString(Resource.String.file_greater), ToastLength.Short).Show();
                                        }
                                    }
                                    catch (System.IO.FileNotFoundException)
                                    {
                                        Toast.MakeText(this, GetString(Resource.String.file_does_not_exist), ToastLength.Short).Show();
                                    }
                                    catch (Exception ex)
                                    {
                                        
                                    }

                                }
                                else
                                {
                                    Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " file...", ToastLength.Short).Show();
                                }
                            }
                            else if (mime_type != null && mime_type.StartsWith("video", StringComparison.Ordinal))
                            {
                                string videoPath = data.Data.Path;
                                bool isFileExists = File.Exists(videoPath);
                                if (isFileExists == false)
                                {
                                    videoPath = Util.GetRealPath(this, data.Data);
                                }
                                if (!string.IsNullOrEmpty(videoPath))
                                {
                                    try
                                    {
                                        bool isFileExists2 = Util.FileSizeCal(videoPath);
                                        if (isFileExists2 == false)
                                        {
                                            var fileNameWithExtn = Path.GetFileName(videoPath);
                                            Java.IO.File uploadimagesDir = new Java.IO.File(SharedUtils.LocalFileDirectory(viewModel.Friend.UserId, fileNameWithExtn, ActorSystemRefs.ActiveAccount));
                                            var newFilePath = SharedUtils.GetUniqueFilePath(uploadimagesDir.AbsolutePath);
                                            if (!string.IsNullOrEmpty(newFilePath))
                                            {
                                                System.IO.File.Copy(videoPath, newFilePath);
                                                // Video thumbnails come from the platform's
                                                // micro-size frame grab of the copied file.
                                                Bitmap bmp = ThumbnailUtils.CreateVideoThumbnail(newFilePath, ThumbnailKind.MicroKind);
                                                var stream = new MemoryStream();
                                                bmp.Compress(Bitmap.CompressFormat.Png, 50, stream);
                                                viewModel.Thumbnail = stream.ToArray();
                                                viewModel.FilePath = newFilePath;
                                                viewModel.MessageType = Landatro.CSuite.Core.Requests.MessageType.Video;
                                                viewModel.FileSendConfirmCommand.Execute(selectedItemEvaporateTime);
                                            }
                                            else
                                            {
                                                Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " video...", ToastLength.Short).Show();
                                            }
                                            // This break leaves the selectPhotoId case early, just
                                            // as reaching the case's final break would.
                                            break;
                                        }
                                        else
                                        {
                                            Toast.MakeText(this, GetString(Resource.String.file_greater), ToastLength.Short).Show();
                                        }
                                    }
                                    catch (System.IO.FileNotFoundException)
                                    {
                                        Toast.MakeText(this, GetString(Resource.String.file_does_not_exist), ToastLength.Short).Show();
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                else
                                {
                                    Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " file...", ToastLength.Short).Show();
                                }
                            }
                        }
                        break;
                    case takePictureId:
                        Util.AskPasscode = false;
                        if ((int)resultCode == -1)
                        {
                            if (uri_cam != null && uri_cam.Path != null && photoFile != null)
                            {
                                try
                                {
                                    // The camera wrote straight into photoFile. It is copied into
                                    // the conversation directory and the camera file deleted,
                                    // after which the copy follows the gallery image path. An
                                    // oversized photo is deleted.
                                    bool isFileExists2 = Util.FileSizeCal(photoFile.AbsolutePath);
                                    if (isFileExists2 == false)
                                    {
                                        var fileNameWithExtn = Path.GetFileName(photoFile.AbsolutePath);
                                        Java.IO.File uploadimagesDir = new Java.IO.File(SharedUtils.LocalFileDirectory(viewModel.Friend.UserId, fileNameWithExtn, ActorSystemRefs.ActiveAccount));
                                        var newFilePath = SharedUtils.GetUniqueFilePath(uploadimagesDir.AbsolutePath);

                                        if (!string.IsNullOrEmpty(photoFile.AbsolutePath))
                                        {
                                            System.IO.File.Copy(photoFile.AbsolutePath, newFilePath);
                                            Util.DeleteLocalDirectory(photoFile.AbsolutePath, true);                                                
                                            viewModel.FilePath = newFilePath;
                                            viewModel.MessageType = Landatro.CSuite.Core.Requests.MessageType.Image;
                                            var thumb = Util.GetScaledBitmapImage(newFilePath, 50, 50);
                                            if (thumb != null)
                                            {
                                                var stream = new MemoryStream();
                                                thumb.Compress(Bitmap.CompressFormat.Png, 80, stream);
                                                viewModel.Thumbnail = stream.ToArray();
                                                var resolution = Util.GetImageResolution(newFilePath);
                                                viewModel.Resolution = resolution;
                                                viewModel.FileSendConfirmCommand.Execute(selectedItemEvaporateTime);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Toast.MakeText(this, GetString(Resource.String.file_greater), ToastLength.Short).Show();
                                        if (File.Exists(photoFile.AbsolutePath))
                                        {
                                            File.Delete(photoFile.AbsolutePath);
                                        }
                                    }
                                }
                                catch (System.IO.FileNotFoundException)
                                {
                                    Toast.MakeText(this, GetString(Resource.String.file_does_not_exist), ToastLength.Short).Show();
                                }
                                catch (Exception ex)
                                {
                                    
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, GetString(Resource.String.no_media_found), ToastLength.Short).Show();
                            }
                        }
                        else
                        {
                            Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " file...", ToastLength.Short).Show();
                        }
                        break;
                    case takeVideoId:
                        Util.AskPasscode = false;
                        if ((int)resultCode == -1)
                        {
                            if (uri_cam_video != null && uri_cam_video.Path != null && videoFile != null)
                            {
                                try
                                {
                                    // Recorded video is copied, the camera file deleted and a
                                    // thumbnail made from the copy. Oversized recordings are
                                    // deleted.
                                    bool isFileExists2 = Util.FileSizeCal(videoFile.AbsolutePath);
                                    if (isFileExists2 == false)
                                    {
                                        var fileNameWithExtn = Path.GetFileName(videoFile.AbsolutePath);
                                        Java.IO.File uploadimagesDir = new Java.IO.File(SharedUtils.LocalFileDirectory(viewModel.Friend.UserId, fileNameWithExtn, ActorSystemRefs.ActiveAccount));
                                        var newFilePath = SharedUtils.GetUniqueFilePath(uploadimagesDir.AbsolutePath);

                                        if (!string.IsNullOrEmpty(newFilePath))
                                        {
                                            System.IO.File.Copy(videoFile.AbsolutePath, newFilePath);
                                            Util.DeleteLocalDirectory(videoFile.AbsolutePath, true);

                                            Bitmap bmp = ThumbnailUtils.CreateVideoThumbnail(newFilePath, ThumbnailKind.MicroKind);
                                            var stream = new MemoryStream();
                                            bmp.Compress(Bitmap.CompressFormat.Png, 50, stream);
                                            viewModel.Thumbnail = stream.ToArray();

                                            viewModel.FilePath = newFilePath;
                                            viewModel.MessageType = Landatro.CSuite.Core.Requests.MessageType.Video;
                                            viewModel.FileSendConfirmCommand.Execute(selectedItemEvaporateTime);

                                        }
                                        else
                                        {
                                            Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " video file...", ToastLength.Short).Show();
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        Toast.MakeText(this, GetString(Resource.String.file_greater), ToastLength.Short).Show();
                                        if (File.Exists(videoFile.AbsolutePath))
                                        {
                                            File.Delete(videoFile.AbsolutePath);
                                        }
                                    }
                                    
                                }
                                catch (System.IO.FileNotFoundException)
                                {
                                    Toast.MakeText(this, GetString(Resource.String.file_does_not_exist), ToastLength.Short).Show();
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                            else
                            {
                                Toast.MakeText(this, GetString(Resource.String.no_media_found), ToastLength.Short).Show();
                            }
                        }
                        break;
                    case selectAudioId:
                        Util.AskPasscode = false;
                        if ((int)resultCode == -1 && data != null && data.Data != null)
                        {
                            string audioPath = data.Data.Path;
                            bool isFileExists = File.Exists(audioPath);
                            if (!isFileExists)
                            {
                                audioPath = Util.GetRealPath(this, data.Data);
                            }
                            if (!string.IsNullOrEmpty(audioPath))
                            {
                                try
                                {
                                    bool isFileExists2 = Util.FileSizeCal(audioPath);
                                    if (isFileExists2 == false)
                                    {
                                        var fileNameWithExtn = Path.GetFileName(audioPath);
                                        Java.IO.File uploadimagesDir = new Java.IO.File(SharedUtils.LocalFileDirectory(viewModel.Friend.UserId, fileNameWithExtn, ActorSystemRefs.ActiveAccount));
                                        var newFilePath = SharedUtils.GetUniqueFilePath(uploadimagesDir.AbsolutePath);
                                        if (!string.IsNullOrEmpty(newFilePath))
                                        {
                                            System.IO.File.Copy(audioPath, newFilePath);
                                            viewModel.FilePath = audioPath;
                                            viewModel.MessageType = Landatro.CSuite.Core.Requests.MessageType.Audio;
                                            // Audio type follows friend type and vapor time, as in
                                            // SendRecordedVoice, and public groups also pass
                                            // friendId. The copied file is what gets sent.
                                            switch (currentFriendType)
                                            {
                                                case FriendType.User:
                                                    viewModel.MessageType = selectedItemEvaporateTime == 0 ? MessageType.Audio : MessageType.PrivateAudio;
                                                    viewModel.SendAudioMessage(newFilePath, viewModel.MessageType, selectedItemEvaporateTime,"");
                                                    break;
                                                case FriendType.PrivateGroup:
                                                    viewModel.MessageType = selectedItemEvaporateTime == 0 ? MessageType.GroupAudio : MessageType.GroupPrivateAudio;
                                                    viewModel.SendAudioMessage(newFilePath, viewModel.MessageType, selectedItemEvaporateTime,"");
                                                    break;
                                                case FriendType.PublicGroup:
                                                    viewModel.MessageType = selectedItemEvaporateTime == 0 ? MessageType.PublicGroupAudio : MessageType.PublicGroupPrivateAudio;
                                                    viewModel.SendAudioMessage(newFilePath, viewModel.MessageType, selectedItemEvaporateTime, friendId);
                                                    break;
                                                default:
                                                    viewModel.MessageType = selectedItemEvaporateTime == 0 ? MessageType.Audio : MessageType.PrivateAudio;
                                                    viewModel.SendAudioMessage(newFilePath, viewModel.MessageType, selectedItemEvaporateTime,"");
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " audio...", ToastLength.Short).Show();
                                        }
                                    }
                                    else
                                    {
                                        Toast.MakeText(this, GetString(Resource.String.file_greater), ToastLength.Short).Show();
                                    }
                                }
                                catch (System.IO.FileNotFoundException)
                                {
                                    Toast.MakeText(this, GetString(Resource.String.file_does_not_exist), ToastLength.Short).Show();
                                }
                                catch (Exception ex)
                                {
                                   
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " file...", ToastLength.Short).Show();
                            }
                        }
                        break;
                    case selectFileId:
                        Util.AskPasscode = false;
                        if ((int)resultCode == -1)
                        {
                            if (data != null && data.Data != null)
                            {
                                string path = data.Data.Path;
                                bool isFileExists = File.Exists(path);
                                if (!isFileExists)
                                {
                                    path = Util.GetRealPath(this, data.Data);
                                }
                                var path2 = Util.GetRealPath(this, data.Data);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    try
                                    {
                                        bool isFileExists2 = Util.FileSizeCal(path);
                                        if (isFileExists2 == false)
                                        {
                                            var fileNameWithExtn = Path.GetFileName(path);
                                            Java.IO.File uploadimagesDir = new Java.IO.File(SharedUtils.LocalFileDirectory(viewModel.Friend.UserId, fileNameWithExtn, ActorSystemRefs.ActiveAccount));
                                            var newFilePath = SharedUtils.GetUniqueFilePath(uploadimagesDir.AbsolutePath);
                                            if (!string.IsNullOrEmpty(newFilePath))
                                            {
                                                System.IO.File.Copy(path, newFilePath);

                                                // File messages use the same normal/private split.
                                                // Public groups also carry friendId as recipient;
                                                // other types keep an empty recipient.
                                                var messageType = MessageType.FileAttachment;
                                                var recipient = string.Empty;
                                                switch (currentFriendType)
                                                {
                                                    case FriendType.User:
                                                        messageType = selectedItemEvaporateTime == 0 ? MessageType.FileAttachment : MessageType.PrivateFileAttachment;
                                                        break;
                                                    case FriendType.PublicGroup:
                                                        messageType = selectedItemEvaporateTime == 0 ? MessageType.PublicGroupFileAttachment : MessageType.PublicGroupPrivateFileAttachment;
                                                        recipient = friendId;
                                                        break;
                                                    case FriendType.PrivateGroup:
                                                        messageType = selectedItemEvaporateTime == 0 ? MessageType.GroupFileAttachment : MessageType.GroupPrivateFileAttachment;
                                                        break;
                                                    case FriendType.Device:
                                                        messageType = selectedItemEvaporateTime == 0 ? MessageType.FileAttachment : MessageType.PrivateFileAttachment;
                                                        break;
                                                }

                                                #region Pdf converter code starts
                                                try
                                                {
                                                    var filePath = newFilePath; 
                                                    var extension = Path.GetExtension(filePath);
                                                    //Initialize the stream to Open the word document
                                                    FileStream docStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                                                    // ".doc" and ".docx" are converted to PDF with
                                                    // DocIO, and ".xls" with XlsIO. The PDF is saved
                                                    // beside the copy under the same base name, so
                                                    // "report.docx" becomes "report.pdf". The PDF is
                                                    // sent and the copied original deleted. The match is
                                                    // case-sensitive, so ".DOC" or ".xlsx" is sent
                                                    // unchanged through default.
                                                    switch (extension)
                                                    {
                                                        case ".doc":
                                                        case ".docx":
                                                            //Instantiate WordDocument class by passing docStream and FormatType as parameters.
                                                            WordDocument doc = new WordDocument(docStream, Syncfusion.DocIO.FormatType.Automatic);

                                                            //Instantiate the DocIORenderer class 
                                                            DocIORenderer render = new DocIORenderer();

                                                            //Convert Word document into PDF document 
                                                            PdfDocument pdfDocument = render.ConvertToPDF(doc);

                                                            //Release resources used by DocIORenderer instance.
                                                            render.Dispose();
                                                            doc.Close();
                                                            var fileName = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));
                                                            var pdfFilePath = fileName + ".pdf";

                                                            FileStream outputStreamWord = new FileStream(pdfFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                                                            pdfDocument.Save(outputStreamWord);

                                                            outputStreamWord.Close();
                                                            pdfDocument.Close();

                                                            // The PDF, not the Word copy, is the file sent.
                                                            viewModel.SendFileMessage(pdfFilePath, messageType, selectedItemEvaporateTime, recipient);
                                                            if (File.Exists(filePath))
                                                            {
                                                                File.Delete(filePath);
                                                            }
                                                            break;
                                                        case ".xls":
                                                            //Instantiate the spreadsheet creation engine.
                                                            using (ExcelEngine excelEngine = new ExcelEngine())
                                                            {
                                                                //Instantiate the excel application object.
                                                                Syncfusion.XlsIO.IApplication application = excelEngine.Excel;

                                                                //Open the workbook with data.
                                                                IWorkbook workbook = application.Workbooks.Open(docStream);

                                                                //Create XlsIO Renderer.
                                                                XlsIORenderer renderer = new XlsIORenderer();

                                                                //Convert to PDF document.
                                                                PdfDocument pdfDocument2 = renderer.ConvertToPDF(workbook);
                                                                var fileName2 = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath));
                                                                var pdfFilePath2 = fileName2 + ".pdf";

                                                                FileStream outputStreamWord2 = new FileStream(pdfFilePath2, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                                                                pdfDocument2.Save(outputStreamWord2);

                                                                outputStreamWord2.Close();
                                                                pdfDocument2.Close();

                                                                viewModel.SendFileMessage(pdfFilePath2, messageType, selectedItemEvaporateTime, recipient);
                                                            }
                                                            if (File.Exists(filePath))
                                                            {
                                                                File.Delete(filePath);
                                                            }
                                                            break;
                                                        default:
                                                            docStream.Close();
                                                            // Files that are not converted are sent as copied.
                                                            viewModel.SendFileMessage(newFilePath, messageType, selectedItemEvaporateTime, recipient);
                                                            break;
                                                    }

                                                }
                                                catch (Exception)
                                                {

                                                }
                                                #endregion
                                            }
                                            else
                                            {
                                                Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " file...", ToastLength.Short).Show();
                                            }
                                        }
                                        else
                                        {
                                            Toast.MakeText(this, GetString(Resource.String.file_greater), ToastLength.Short).Show();
                                        }
                                    }
                                    catch (System.IO.FileNotFoundException)
                                    {
                                        Toast.MakeText(this, GetString(Resource.String.file_does_not_exist), ToastLength.Short).Show();
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                else
                                {
                                    Toast.MakeText(this, GetString(Resource.String.error_occured_while_fetch) + " file...", ToastLength.Short).Show();
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, GetString(Resource.String.no_media_found), ToastLength.Short).Show();
                                return;
                            }
                        }
                        break;
                    case readContactId:

                        Util.AskPasscode = false;
                       
                        StringBuilder strBldr = new StringBuilder();             
                        if ((int)resultCode == -1)
                        {
                            ContentResolver cr = this.ContentResolver;
                            Android.Net.Uri mContactUri = data.Data;

                            Android.Content.Context context = this.ApplicationContext;
                            //A "projection" defines the columns that will be returned for each row
                            string[] mContactsProjection = new string[]
                            {
                                ContactsContract.Contacts.InterfaceConsts.DisplayName,
                                ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Data1,
                                ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Data3,
                                ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Data2
                            };

                            ICursor pCur = base.ManagedQuery(mContactUri, mContactsProjection, null, null, null);

                            int i = 0;
                            int iCount = pCur.Count;
                            var mobilenotype = string.Empty;
                            var mobilephtype = string.Empty;
                            var strDisplayName = string.Empty;
                            while (pCur.MoveToFirst() && i < iCount)
                            {
                                // The contact text has the form "name,number.type". For example,
                                // "Name,111.Mobile" for type code "2". Chat_ItemClick later splits
                                // it on commas into the name and "111.Mobile".
                                strDisplayName = pCur.GetString(pCur.GetColumnIndex(ContactsContract.Contacts.InterfaceConsts.DisplayName));
                                if(!string.IsNullOrEmpty(strDisplayName))
                                {
                                    strBldr.Append(strDisplayName);
                                    strBldr.Append(",");
                                }

                                mobilenotype = pCur.GetString(pCur.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Data1));
                                if(!string.IsNullOrEmpty(mobilenotype))
                                {
                                    strBldr.Append(mobilenotype);
                                    strBldr.Append(".");
                                }

                                mobilephtype = pCur.GetString(pCur.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.Data2));
                                if (!string.IsNullOrEmpty(mobilephtype))
                                {
                                    mobilephtype = ReturnPhoneType(mobilephtype);
                                    strBldr.Append(mobilephtype);
                                }

                                i++;
                            }
                            if (strBldr != null)
                            {
                                var details = strBldr.ToString();
                                if (details.Split(',').Count() > 0)
                                {
                                    // The contact text is sent as a message. The message type
                                    // follows friend type and the vapor time saved by
                                    // OpenContacts.
                                    viewModel.Text = details;
                                    switch (currentFriendType)
                                    {
                                        case FriendType.User:
                                            viewModel.MessageType = selectedItemEvaporateTime == 0 ? MessageType.Contact : MessageType.PrivateContact;
                                            break;
                                        case FriendType.PrivateGroup:
                                            viewModel.MessageType = selectedItemEvaporateTime == 0 ? MessageType.GroupContact : MessageType.GroupPrivateContact;
                                            break;
                                        case FriendType.PublicGroup:
                                            viewModel.MessageType = selectedItemEvaporateTime == 0 ? MessageType.PublicGroupContact : MessageType.PublicGroupPrivateContact;
                                            break;
                                    }
                                    viewModel.SendMessageCommand.Execute(selectedItemEvaporateTime);
                                }
                                else
                                {
                                    Toast.MakeText(this, GetString(Resource.String.there_is_no_contacts_with_phone_number), ToastLength.Short).Show();
                                }
                            }
                        }
                        break;

                }
            }
        }
        /// <summary>
        /// Converts in both directions. Type codes "1", "2" and "3" become "Home", "Mobile" and
        /// "Work", while the names "Home", "Mobile", "Work", "iPhone" and "Other" become code
        /// strings. Any other input, including codes above 3, returns "7".
        /// </summary>
        static string ReturnPhoneType(string mobilephtype)
        {
            switch (mobilephtype)
            {
                case "1": mobilephtype = "Home";
                    break;
                case "2": mobilephtype = "Mobile";
                    break;
                case  "3": mobilephtype="Work";
                    break;
                case "iPhone": mobilephtype = "2";
                    break;
                case "Home": mobilephtype = "1";
                    break;
                case "Work": mobilephtype = "3";
                    break;
                case "Mobile": mobilephtype = "2";
                    break;
                case "Other": mobilephtype = "7";
                    break;
                default: mobilephtype = "7";
                    break;
            }
            return mobilephtype;
        }
        #region SaveNoteItem
        /// <summary>
        /// Builds a note from the selected messages and asks for its name. Texts are joined with
        /// "\r\n\n". Each image's local file is found from its ImageMessageInfo and copied into the
        /// notes directory under an "IMG_SM" name. noteName keeps its value between calls and is
        /// replaced only when empty or when it contains "IMG_SM". The name is then cut to 25
        /// characters plus "...", and Util_EditYesButtonClicked saves the note after the dialog.
        /// </summary>
        private void SaveNoteItem(List<Message> msgList)
        {
            var imgFilePath = "";
            StringBuilder noteTextString = new StringBuilder();
            try
            {
                foreach (Message msg in msgList)
                {
                    if (msg.Type.HasFlag(MessageType.Text))
                    {
                        noteTextString.Append(msg.Text);
                        noteTextString.Append("\r\n\n");
                        if(string.IsNullOrEmpty(noteName)|| noteName.Contains("IMG_SM"))
                        {
                            noteName = msg.Text;
                        }
                    }
                    else
                    {
                        ImageMessageInfo msginfo = null;
                        if (msg.Type.HasFlag(MessageType.Image))
                        {
                            msginfo = JsonConvert.DeserializeObject<ImageMessageInfo>(msg.Text);
                        }
                        // msginfo is set only for image messages. Any other non-text type
                        // reaches here with msginfo null and fails to the outer catch, so no note
                        // is saved.
                        if (msginfo.Thumbnail != null)
                        {
                            if (msg.Type.HasFlag(MessageType.Group))
                            {
                                // The image's local folder is the group id for group messages, the
                                // recipient for the user's own messages, and the sender for
                                // received ones. Inside it the file is named from CloudName and
                                // Extension.
                                imgFilePath = string.Concat(System.IO.Path.Combine(accSettings.ChatFilesBasePath, msg.GroupId), "/", msginfo.CloudName, msginfo.Extension);
                            }
                            else if(ActorSystemRefs.ActiveAccount == msg.Sender)
                            {
                                imgFilePath = string.Concat(System.IO.Path.Combine(accSettings.ChatFilesBasePath, msg.Recipient), "/", msginfo.CloudName, msginfo.Extension);
                            }
                            else
                            {
                                imgFilePath = string.Concat(System.IO.Path.Combine(accSettings.ChatFilesBasePath, msg.Sender), "/", msginfo.CloudName, msginfo.Extension);
                            }
                        }
                        else
                        {
                            messageDialog.SendToast(GetString(Resource.String.no_file_available_to_save));
                            return;
                        }

                        try
                        {
                            var extention = Path.GetExtension(imgFilePath);
                            // The note copy is named from the "IMG_SM" prefix, the date format
                            // from Util and the image's extension, and an image-only note takes
                            // this as its name.
                            var fileName = String.Format("IMG_SM{0}{1}", Util.GetDateFileFormat,extention);
                            var noteFilePath = Path.Combine(accSettings.NotesBasePath, fileName);
                            System.IO.File.Copy(imgFilePath, noteFilePath);
                            if(string.IsNullOrEmpty(noteName))
                            {
                                noteName = fileName;
                            }
                            if (!string.IsNullOrEmpty(imgFilePath))
                            {
                                var bitmapImg = Util.GetScaledBitmapImage(imgFilePath, 200, 320);
                                if (bitmapImg == null)
                                {
                                    messageDialog.SendToast(GetString(Resource.String.no_media_found));
                                }
                            }
                        }
                        catch (System.IO.FileNotFoundException)
                        {
                            messageDialog.SendToast(GetString(Resource.String.file_does_not_exist));
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
                note = new NoteItem();
                note.NoteId = Guid.NewGuid().ToString();
                note.Notes = noteTextString.ToString();
                note.CreatedDate = DateTime.UtcNow;
                note.ModifiedDate = DateTime.UtcNow;
                note.FilePath = imgFilePath;
                // For example, a 40-character first text becomes its first 25 characters followed
                // by "...".
                if(noteName.Length>25)
                {
                    noteName = noteName.Substring(0, 25) + "...";
                }
                note.Name = noteName;
                Util.ShowEditAlertBox(this, GetString(Resource.String.enter_name), GetString(Resource.String.please_enter_name), GetString(Resource.String.okay), InputTypes.ClassText, "Ok", "Cancel", true, "", false, false);
                // The name dialog's confirm event is attached once, and OnDestroy detaches it.
                Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
                Util.EditYesButtonClicked += Util_EditYesButtonClicked;

            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// A non-empty entry replaces the generated note name, and an empty one keeps it. Either
        /// way the note is handed to the view model.
        /// </summary>
        private void Util_EditYesButtonClicked(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                note.Name = result.Trim();
            }
            viewModel.MessagestoNotesForwardCommand.Execute(note);
        }

        /// <summary>
        /// Puts a message into the reply banner and sets the view model's reply flag and token. The
        /// sender shows as "You" or as the friend's display name. Text replies show the text
        /// itself. Other types show a type icon and label, and images and videos also get a 40 by
        /// 40 thumbnail from the stored bytes.
        /// </summary>
        private void LoadMentionsView(Message msg)
        {
            try
            {
                viewModel.isReplyMsg = true;
                viewModel.replyMsgToken = msg.MessageToken;
                string replyMsgData = string.Empty;
                replyMsgData = GetReplyMessageData(msg);
                replyLayout.Visibility = ViewStates.Visible;
                if (!string.IsNullOrEmpty(msg.Sender))
                {
                    if (ActorSystemRefs.ActiveAccount == msg.Sender)
                    {
                        tvReplyUserName.Text = "You";
                    }
                    else
                    {
                        Friend friend = RealmDatabase.GetFriend(msg.Sender, ActorSystemRefs.ActiveAccount);
                        if (!string.IsNullOrEmpty(friend.DisplayName))
                        {
                            tvReplyUserName.Text = friend.DisplayName;
                        }
                    }
                }
                if (msg.Type.HasFlag(MessageType.Text))
                {
                    flcancellayout.Visibility = ViewStates.Gone;
                    imgreplymsg.Visibility = ViewStates.Gone;
                    imgreplymsgicon.Visibility = ViewStates.Gone;
                    replyMessageIdentifier.Text = replyMsgData;
                    tvCancelReplymsg.Visibility = ViewStates.Visible;
                }
                else
                {
                    flcancellayout.Visibility= ViewStates.Visible;
                    imgreplymsg.Visibility = ViewStates.Gone;
                    imgreplymsgicon.Visibility = ViewStates.Visible;
                    tvCancelReplymsg.Visibility= ViewStates.Gone;
                    Bitmap pic=null;
                    if (msg.Type.HasFlag(MessageType.Image)||msg.Type.HasFlag(MessageType.Video))
                    {
                        byte[] thumbnail =null;
                        if (msg.Type.HasFlag(MessageType.Image))
                        {
                            ImageMessageInfo msginfo = JsonConvert.DeserializeObject<ImageMessageInfo>(msg.Text);
                            thumbnail = msginfo.Thumbnail;
                        }
                        else if(msg.Type.HasFlag(MessageType.Video))
                        {
                            VideoMessageInfo msginfo = JsonConvert.DeserializeObject<VideoMessageInfo>(msg.Text);
                            thumbnail = msginfo.Thumbnail;
                        }
                        if (thumbnail != null)
                        {
                            imgreplymsg.Visibility = ViewStates.Visible;
                            var img = BitmapFactory.DecodeByteArray(thumbnail, 0, thumbnail.Length);
                            pic = Util.GetResizedBitmap(img, 40, 40);
                            imgreplymsg.SetImageBitmap(pic);
                        }
                    }
                    // The label here says "Image" and replaces any text GetReplyMessageData
                    // returns for images; video, audio, file, contact and location labels add that
                    // text in brackets or after a colon.
                    if (msg.Type.HasFlag(MessageType.Image))
                    {
                        replyMessageIdentifier.Text = "Image";
                        imgreplymsgicon.SetImageResource(Resource.Drawable.ic_gallery);
                    }
                    else if (msg.Type.HasFlag(MessageType.Video))
                    {
                        replyMessageIdentifier.Text = "Video (" + replyMsgData + ")";
                        imgreplymsgicon.SetImageResource(Resource.Drawable.ic_videocam);
                    }
                    else if (msg.Type.HasFlag(MessageType.Audio))
                    {
                        replyMessageIdentifier.Text = "Audio (" + replyMsgData + ")";
                        imgreplymsgicon.SetImageResource(Resource.Drawable.ic_audio);
                    }
                    else if (msg.Type.HasFlag(MessageType.FileAttachment))
                    {
                        replyMessageIdentifier.Text = "File: " + replyMsgData;
                        imgreplymsgicon.SetImageResource(Resource.Drawable.ic_attach_file);
                    }
                    else if (msg.Type.HasFlag(MessageType.Contact))
                    {
                        replyMessageIdentifier.Text = "Contact: " + replyMsgData;
                        imgreplymsgicon.SetImageResource(Resource.Drawable.ic_account_circle);
                    }
                    else if (msg.Type.HasFlag(MessageType.Location))
                    {
                        replyMessageIdentifier.Text = "Location: "+ replyMsgData;
                        imgreplymsgicon.SetImageResource(Resource.Drawable.ic_location);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        
        /// <summary>
        /// Gives the short reply text for each message type. Video and audio give their duration
        /// formatted by Util.GetTimeFromDuration, or empty when it is 0. Files give their name,
        /// contacts the part before the first comma, and text or info their full text. Video and
        /// audio are checked first, so their flags win over later ones. Any exception returns an
        /// empty string.
        /// </summary>
        public string GetReplyMessageData(Message selectedMessage)
        {
            string replyMsg = string.Empty;
            try
            {
                if (selectedMessage.Type.HasFlag(MessageType.Video)|| selectedMessage.Type.HasFlag(MessageType.Audio))
                {
                    int duration = 0;
                    if (selectedMessage.Type.HasFlag(MessageType.Video))
                    {
                        VideoMessage videoMessageInfo = new VideoMessage(selectedMessage);
                        duration = videoMessageInfo.Duration;
                    }
                    else
                    {
                        AudioMessage audioMessageInfo = new AudioMessage(selectedMessage);
                        duration = audioMessageInfo.Duration;
                    }
                    if (duration != 0)
                    {
                        replyMsg = Util.GetTimeFromDuration(duration);
                    }
                }
                else if (selectedMessage.Type.HasFlag(MessageType.FileAttachment))
                {
                    FileMessage fileMessageInfo = new FileMessage(selectedMessage);
                    replyMsg = fileMessageInfo.FileName;
                }
                else if (selectedMessage.Type.HasFlag(MessageType.Location))
                {
                    string loc = selectedMessage.Text;
                    // Location text keeps what follows the last '@'. For example, "12.5,77.1@Park
                    // Road" gives "Park Road". Text with no '@' gives index 0, which is the whole
                    // text.
                    int index = loc.LastIndexOf("@") + 1;
                    replyMsg = loc.Substring(index, loc.Length - index);
                }
                else if (selectedMessage.Type.HasFlag(MessageType.Contact))
                {
                    string[] contacts = selectedMessage.Text.Split(',');
                    replyMsg = contacts[0];
                }
                else if (selectedMessage.Type.HasFlag(MessageType.Text) || selectedMessage.Type.HasFlag(MessageType.Info))
                {
                    replyMsg = selectedMessage.Text;
                }
                else if(selectedMessage.Type.HasFlag(MessageType.Image))
                {
                    replyMsg = "Photo";
                }
                return replyMsg;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        /// <summary>
        /// Only hides the banner. Unlike CancelReplymsg_Click, it leaves viewModel.isReplyMsg and
        /// replyMsgToken as they are.
        /// </summary>
        private void ClearReplyMsgView()
        {
            if (replyLayout.Visibility == ViewStates.Visible)
            {
                replyLayout.Visibility = ViewStates.Gone;
            }
        }
        #endregion
    }
}
