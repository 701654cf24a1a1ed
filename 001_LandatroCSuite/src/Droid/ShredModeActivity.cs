/*
 * Android screen where the user turns shredding on or off for the active account and sets how many
 * days messages and files are kept. Switch toggles, plus/minus buttons and typed day counts are
 * written straight into one AccountSettings instance; the message and files day counts are clamped
 * to 1–30. Turning the master switch on opens a Util edit prompt. Confirming that prompt shows a
 * progress dialog and runs the view model's ShredModeCommand. View-model property changes are
 * handled only between OnResume and OnStop; they drive the busy indicator and the progress bar,
 * and they close the dialog when shredding ends. A navigation parameter passed in at launch starts
 * shredding right away; when its first element is "ShredAction", the screen closes as soon as
 * shredding finishes or is stopped.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;
using GalaSoft.MvvmLight.Views;
using Realms;
using Refit;
using Serilog;
using System;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Com.Syncfusion.Sfbusyindicator;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Rotation and screen-size changes don't recreate the activity, so an open progress dialog and
    /// the values already in the fields survive them.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ShredModeActivity : BaseActivity
    {
        /// <summary>
        /// Created in OnCreate. Its ShredModeCommand and StopShreddingCommand do the shredding
        /// work, and its PropertyChanged event feeds ViewModelPropertyChanged.
        /// </summary>
        ShredModeViewModel viewModel;
        SwitchCompat sharedModeSwitch;
        TextView shredMsgstextView;
        SwitchCompat shredEmailSwitch;
        SwitchCompat shredCallHistorySwitch;
        SwitchCompat shredFilesSwitch;
        SwitchCompat shredNotesSwitch;
        SwitchCompat retainFilesSwitch;
        /// <summary>
        /// Parent of all the per-category options; it is hidden whenever the master shred switch is
        /// off.
        /// </summary>
        LinearLayout shredModeOnOptionsLayout;
        RelativeLayout choosFrequencyMsgLayout, choosFrequencyMailLayout, choosFrequencyCallHistoryLayout, choosFrequencyFilesLayout, choosFrequencyNotesLayout;

        /// <summary>
        /// Only the message and files fields are filled from settings and checked by the handlers
        /// below; the mail, notes and call-history fields have handlers attached but match no case,
        /// so edits to them are not stored.
        /// </summary>
        EditText ed_msgShredDays, ed_mailShredDays, ed_callHistoryShredDays, ed_filesShredDays, ed_notesShredDays;
        ImageButton ib_msg_minus, ib_msg_plus, ib_mail_minus, ib_mail_plus, ib_callHistory_minus, ib_callHistory_plus, ib_files_minus, ib_files_plus, ib_notes_minus, ib_notes_plus;
        /// <summary>
        /// These three and msgDeleteProgress are reassigned each time
        /// ShowMessageDeleteProgressAlert builds a dialog, so progress updates always go to the
        /// most recent dialog's views.
        /// </summary>
        TextView txtPercentage,txtNoOfMessages;
        ProgressBar msgDeleteProgress;
        /// <summary>
        /// Most recent progress dialog; it is dismissed when the view model reports
        /// IsShreddingDone.
        /// </summary>
        Android.App.Dialog dialog;
        private SfBusyIndicator shredsfindicator;

        /// <summary>
        /// Stays empty unless a launch parameter supplies a value; only the value "ShredAction"
        /// changes behaviour, making the screen close when shredding ends or is stopped.
        /// </summary>
        string viewCalledFrom = string.Empty;
        /// <summary>
        /// Built once, when the field is initialized, for the account active at that moment; every
        /// switch, button and day field on the screen reads and writes this instance.
        /// </summary>
        AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

        /// <summary>
        /// Used only to show the "1 to 30" range toast when a typed day count is clamped.
        /// </summary>
        MessageDialog messageDialog;
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.activityShreddedMode;
            }
        }
        /// <summary>
        /// Ignores the requested resource id and always applies the dashboard theme.
        /// </summary>
        public override void SetTheme(int resid)
        {
            resid = Resource.Style.DashboardLandatroTheme;
            base.SetTheme(resid);
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The secure flag keeps the window's contents out of screenshots and off non-secure
            // displays.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            shredsfindicator = FindViewById<SfBusyIndicator>(Resource.Id.sfIndicatorShred);
            // Hidden at start; ViewModelPropertyChanged shows it only while the view model reports
            // IsBusy.
            shredsfindicator.IsBusy = false;
            viewModel = new ShredModeViewModel();

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            SupportActionBar.Title = GetString(Resource.String.shredd_mode_toolbar);

            sharedModeSwitch = FindViewById<SwitchCompat>(Resource.Id.sw_sharedMode);
            shredMsgstextView = FindViewById<TextView>(Resource.Id.tv_shred_messages);
            shredEmailSwitch = FindViewById<SwitchCompat>(Resource.Id.sw_shred_email);
            shredNotesSwitch = FindViewById<SwitchCompat>(Resource.Id.sw_shred_notes);
            shredFilesSwitch = FindViewById<SwitchCompat>(Resource.Id.sw_shred_files);
            shredCallHistorySwitch = FindViewById<SwitchCompat>(Resource.Id.sw_shred_call_history);
            retainFilesSwitch = FindViewById<SwitchCompat>(Resource.Id.sw_sharedModeretainfiles);

            shredModeOnOptionsLayout = FindViewById<LinearLayout>(Resource.Id.shredModeOnOptionsLayout);
            choosFrequencyMsgLayout = FindViewById<RelativeLayout>(Resource.Id.choosFrequencyMsgLayout);
            choosFrequencyMailLayout = FindViewById<RelativeLayout>(Resource.Id.choosFrequencyMailLayout);
            choosFrequencyNotesLayout = FindViewById<RelativeLayout>(Resource.Id.choosFrequencyNotestLayout);
            choosFrequencyFilesLayout = FindViewById<RelativeLayout>(Resource.Id.choosFrequencyFilesLayout);
            choosFrequencyCallHistoryLayout = FindViewById<RelativeLayout>(Resource.Id.choosFrequencyCallLayout);

            ed_msgShredDays = FindViewById<EditText>(Resource.Id.ed_msgShredDays);
            ed_mailShredDays = FindViewById<EditText>(Resource.Id.ed_mailShredDays);
            ed_filesShredDays = FindViewById<EditText>(Resource.Id.ed_filesShredDays);
            ed_notesShredDays = FindViewById<EditText>(Resource.Id.ed_notesShredDays);
            ed_callHistoryShredDays = FindViewById<EditText>(Resource.Id.ed_callHistoryShredDays);
            ib_msg_plus = FindViewById<ImageButton>(Resource.Id.ib_msg_plus);
            ib_msg_minus = FindViewById<ImageButton>(Resource.Id.ib_msg_minus);
            ib_mail_plus = FindViewById<ImageButton>(Resource.Id.ib_mail_plus);
            ib_mail_minus = FindViewById<ImageButton>(Resource.Id.ib_mail_minus);
            ib_files_plus = FindViewById<ImageButton>(Resource.Id.ib_files_plus);
            ib_files_minus = FindViewById<ImageButton>(Resource.Id.ib_files_minus);
            ib_notes_plus = FindViewById<ImageButton>(Resource.Id.ib_notes_plus);
            ib_notes_minus = FindViewById<ImageButton>(Resource.Id.ib_notes_minus);
            ib_callHistory_plus = FindViewById<ImageButton>(Resource.Id.ib_callHistory_plus);
            ib_callHistory_minus = FindViewById<ImageButton>(Resource.Id.ib_callHistory_minus);

            sharedModeSwitch.SetTextColor(Color.Black);
            shredEmailSwitch.SetTextColor(Color.Black);
            shredNotesSwitch.SetTextColor(Color.Black);
            shredFilesSwitch.SetTextColor(Color.Black);
            shredCallHistorySwitch.SetTextColor(Color.Black);
            retainFilesSwitch.SetTextColor(Color.Black);

            // Checked is restored before any CheckedChange handler is attached, so loading a saved
            // "on" state doesn't open the edit prompt. The email, notes and call-history switches
            // are not restored and start in their layout default.
            sharedModeSwitch.Checked = accountSettings.IsShredEnabled;
            shredFilesSwitch.Checked = accountSettings.IsShredFilesEnabled;
            retainFilesSwitch.Checked = accountSettings.IsRetainFilesEnable;

            // Assigned before the TextChanged handlers are attached, so the stored values are
            // shown without being clamped or written back.
            ed_msgShredDays.Text = accountSettings.MessagesShredDays.ToString();
            ed_filesShredDays.Text = accountSettings.FilesShredDays.ToString();

            // Each handler is removed before it is added, so each view ends up with exactly one
            // subscription. All six switches share one handler, which tells them apart by view id.
            sharedModeSwitch.CheckedChange -= SharedModeSwitch_CheckedChange;
            sharedModeSwitch.CheckedChange += SharedModeSwitch_CheckedChange;

            shredEmailSwitch.CheckedChange -= SharedModeSwitch_CheckedChange;
            shredEmailSwitch.CheckedChange += SharedModeSwitch_CheckedChange;

            shredNotesSwitch.CheckedChange -= SharedModeSwitch_CheckedChange;
            shredNotesSwitch.CheckedChange += SharedModeSwitch_CheckedChange;

            shredFilesSwitch.CheckedChange -= SharedModeSwitch_CheckedChange;
            shredFilesSwitch.CheckedChange += SharedModeSwitch_CheckedChange;

            shredCallHistorySwitch.CheckedChange -= SharedModeSwitch_CheckedChange;
            shredCallHistorySwitch.CheckedChange += SharedModeSwitch_CheckedChange;
            
            retainFilesSwitch.CheckedChange -= SharedModeSwitch_CheckedChange;
            retainFilesSwitch.CheckedChange += SharedModeSwitch_CheckedChange;
            
            ed_msgShredDays.TextChanged -= Ed_ShredDays_TextChanged;
            ed_msgShredDays.TextChanged += Ed_ShredDays_TextChanged;

            ed_mailShredDays.TextChanged -= Ed_ShredDays_TextChanged;
            ed_mailShredDays.TextChanged += Ed_ShredDays_TextChanged;

            ed_filesShredDays.TextChanged -= Ed_ShredDays_TextChanged;
            ed_filesShredDays.TextChanged += Ed_ShredDays_TextChanged;

            ed_notesShredDays.TextChanged -= Ed_ShredDays_TextChanged;
            ed_notesShredDays.TextChanged += Ed_ShredDays_TextChanged;

            ed_callHistoryShredDays.TextChanged -= Ed_ShredDays_TextChanged;
            ed_callHistoryShredDays.TextChanged += Ed_ShredDays_TextChanged;
            
            ib_msg_plus.Click -= Ib_Increase_Shred_days_Click;
            ib_msg_plus.Click += Ib_Increase_Shred_days_Click;

            ib_mail_plus.Click -= Ib_Increase_Shred_days_Click;
            ib_mail_plus.Click += Ib_Increase_Shred_days_Click;
            
            ib_files_plus.Click -= Ib_Increase_Shred_days_Click;
            ib_files_plus.Click += Ib_Increase_Shred_days_Click;

            ib_notes_plus.Click -= Ib_Increase_Shred_days_Click;
            ib_notes_plus.Click += Ib_Increase_Shred_days_Click;

            ib_callHistory_plus.Click -= Ib_Increase_Shred_days_Click;
            ib_callHistory_plus.Click += Ib_Increase_Shred_days_Click;
            
          
            ib_msg_minus.Click -= Ib_Decrease_Shred_days_Click;
            ib_msg_minus.Click += Ib_Decrease_Shred_days_Click;

            ib_mail_minus.Click -= Ib_Decrease_Shred_days_Click;
            ib_mail_minus.Click += Ib_Decrease_Shred_days_Click;

            ib_files_minus.Click -= Ib_Decrease_Shred_days_Click;
            ib_files_minus.Click += Ib_Decrease_Shred_days_Click;

            ib_notes_minus.Click -= Ib_Decrease_Shred_days_Click;
            ib_notes_minus.Click += Ib_Decrease_Shred_days_Click;

            ib_callHistory_minus.Click -= Ib_Decrease_Shred_days_Click;
            ib_callHistory_minus.Click += Ib_Decrease_Shred_days_Click;

            // Matches the layout to the restored master switch. When shredding is on, the message
            // interval row is shown explicitly.
            if (!accountSettings.IsShredEnabled)
            {
                shredModeOnOptionsLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                choosFrequencyMsgLayout.Visibility = ViewStates.Visible;
            }
            if (!accountSettings.IsShredFilesEnabled) { choosFrequencyFilesLayout.Visibility = ViewStates.Gone; }

            messageDialog = new MessageDialog();
            
            // The parameter is taken and also removed from the navigation service, so it is used
            // once. A non-null value means the screen was opened to start shredding immediately.
            var parameter = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);

            if (parameter != null)
            {
                // The first element is taken as the caller tag; the "as" cast gives null if that
                // element is not a string.
                viewCalledFrom = parameter[0] as string;
                ShowMessageDeleteProgressAlert();
                viewModel.ShredModeCommand.Execute(null);
            }
            
        }

        /// <summary>
        /// The home/up item closes the screen; every other item is passed to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Android.Resource.Id.Home)
            {
                this.Finish();
                return true;
            }
            
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// One handler serves all switches and branches on the sender's view id. The notes and
        /// call-history switches match no case, so toggling them only changes the switch itself.
        /// </summary>
        private void SharedModeSwitch_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var switchId = ((SwitchCompat)sender).Id;

            switch (switchId)
            {
                case Resource.Id.sw_sharedMode:
                    // Turning the switch on stores the flag, shows the options, and opens Util's
                    // edit prompt pre-filled with the current message interval. The prompt's
                    // buttons then go to Util_EditYesButtonClicked or Util_EditNoButtonClicked.
                    if (e.IsChecked)
                    {
                        accountSettings.IsShredEnabled = true;

                        shredModeOnOptionsLayout.Visibility = ViewStates.Visible;
                        choosFrequencyMsgLayout.Visibility = ViewStates.Visible;

                        var msgShredDays = accountSettings.MessagesShredDays;
                        Util.ShowEditAlertBox(this,
                            GetString(Resource.String.shred_mode_details),
                            "Shred interval shcedule to "
                                + msgShredDays
                                + " day(s), or you can change your Shred Interval below (1 to 30 only)",
                                    GetString(Resource.String.shred_mode_hint)
                                    , InputTypes.ClassNumber
                            , GetString(Resource.String.ok),
                                   "CANCEL", false, msgShredDays.ToString(), true, false);

                        // Util's events are reached through the type, not through this instance.
                        // The remove-then-add pair keeps a single subscription even if the switch
                        // is toggled on several times; OnDestroy removes both.
                        Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
                        Util.EditYesButtonClicked += Util_EditYesButtonClicked;

                        Util.EditNoButtonClicked -= Util_EditNoButtonClicked;
                        Util.EditNoButtonClicked += Util_EditNoButtonClicked;
                    }
                    else
                    {
                        // Turning shredding off also resets the message interval to 1. Setting the
                        // text fires Ed_ShredDays_TextChanged, which stores 1 again because it is
                        // in range.
                        accountSettings.IsShredEnabled = false;

                        accountSettings.MessagesShredDays = 1;
                        ed_msgShredDays.Text = ("1");

                        shredModeOnOptionsLayout.Visibility = ViewStates.Gone;

                        choosFrequencyMsgLayout.Visibility = ViewStates.Gone;
                    }
                    break;

                // The email switch only shows or hides its interval row; no setting is written for
                // it.
                case Resource.Id.sw_shred_email:
                    if (e.IsChecked)
                    {
                        choosFrequencyMailLayout.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        choosFrequencyMailLayout.Visibility = ViewStates.Gone;
                    }
                    break;


                case Resource.Id.sw_shred_files:
                    if (e.IsChecked)
                    {
                        accountSettings.IsShredFilesEnabled = true;
                        choosFrequencyFilesLayout.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        accountSettings.IsShredFilesEnabled = false;
                        choosFrequencyFilesLayout.Visibility = ViewStates.Gone;
                    }
                    break;

                // Only stores the retain-files flag; no layout depends on it.
                case Resource.Id.sw_sharedModeretainfiles:
                    if (e.IsChecked)
                    {
                        accountSettings.IsRetainFilesEnable = true;
                    }
                    else
                    {
                        accountSettings.IsRetainFilesEnable = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the prompt's OK button. For example, "7" is stored as the message interval, then
        /// the progress dialog opens and shredding starts. "45" or "0" only shows a range toast and
        /// shreds nothing, and the master switch stays on. Empty input keeps the stored interval
        /// and shreds with it. Convert.ToInt32 throws FormatException for text that is not a number
        /// and OverflowException for values beyond Int32.
        /// </summary>
        private void Util_EditYesButtonClicked(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                int sheredDays = Convert.ToInt32(result);
                if ((sheredDays > 0) && (sheredDays <= 30))
                {
                    accountSettings.MessagesShredDays = sheredDays;
                    // Setting the text fires Ed_ShredDays_TextChanged, which stores the same
                    // in-range value a second time.
                    ed_msgShredDays.Text = result;

                    // The dialog is shown before the command runs, so its progress views already
                    // exist when the first DeletedMessageCount change arrives.
                    ShowMessageDeleteProgressAlert();

                    viewModel.ShredModeCommand.Execute(null);


                }
                else
                {
                    Toast.MakeText(this, GetString(Resource.String.shred_interval_range), ToastLength.Short).Show();
                }
            }
            else
            {
                ShowMessageDeleteProgressAlert();

                viewModel.ShredModeCommand.Execute(null);
            }
        }

        /// <summary>
        /// Cancelling the prompt unchecks the master switch. That fires
        /// SharedModeSwitch_CheckedChange's off branch, which clears the shred flag and resets the
        /// message interval to 1.
        /// </summary>
        private void Util_EditNoButtonClicked()
        {
            sharedModeSwitch.Checked = false;
        }
        /// <summary>
        /// Builds a non-cancelable dialog, so back or an outside tap cannot close it; only Stop or
        /// IsShreddingDone does. Each call inflates a new view and points the progress fields at
        /// it.
        /// </summary>
        public void ShowMessageDeleteProgressAlert()
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this);
            builder.SetCancelable(false);
            var inflater = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);

            View progressview = inflater.Inflate(Resource.Layout.messageShreddedProgressDialog, null);

            TextView lblShredLable = progressview.FindViewById<TextView>(Resource.Id.lblShredLabel);
            txtPercentage = progressview.FindViewById<TextView>(Resource.Id.txtPercentage);
            txtNoOfMessages = progressview.FindViewById<TextView>(Resource.Id.txtNoOfMessages);
            msgDeleteProgress = progressview.FindViewById<ProgressBar>(Resource.Id.msgDeleteProgress);


            lblShredLable.Text = GetString(Resource.String.shred_deleting_messages);
            builder.SetView(progressview);
            // Stop asks the view model to stop shredding. When the screen was opened as a
            // "ShredAction", it also closes the screen, because that flow has nothing else to
            // show.
            builder.SetPositiveButton(GetString(Resource.String.stop), (senderAlert, args) => {
                viewModel.StopShreddingCommand.Execute(null);
                if (viewCalledFrom.Equals("ShredAction")) { this.Finish(); }
            });
            dialog = builder.Create();

            dialog.Show();

        }
        /// <summary>
        /// Clamps typed day counts to 1–30 and stores them. For example, typing "45" becomes "30"
        /// and "0" becomes "1", each with a toast. Assigning Text inside the handler runs it again
        /// with the clamped value, which takes the in-range branch. Empty text stores nothing, so
        /// the field can be cleared while typing.
        /// </summary>
        private void Ed_ShredDays_TextChanged(object sender, TextChangedEventArgs e)
        {
            var switchId = ((EditText)sender).Id;
            switch (switchId)
            {
                case Resource.Id.ed_msgShredDays:
                    if (!string.IsNullOrEmpty(ed_msgShredDays.Text))
                    {
                        if ((Convert.ToInt32(ed_msgShredDays.Text) > 30))
                        {
                            ed_msgShredDays.Text = ("30");
                            accountSettings.MessagesShredDays = Convert.ToInt32(ed_msgShredDays.Text);
                            messageDialog.SendToast(GetString(Resource.String.shred_days_range));
                        }
                        else if (Convert.ToInt32(ed_msgShredDays.Text) < 1) {
                            ed_msgShredDays.Text = ("1");
                            accountSettings.MessagesShredDays = Convert.ToInt32(ed_msgShredDays.Text);
                            messageDialog.SendToast(GetString(Resource.String.shred_days_range));
                        }
                        else
                        {
                            accountSettings.MessagesShredDays = Convert.ToInt32(ed_msgShredDays.Text);
                        }
                        // Moves the cursor to the end, because replacing the text would otherwise
                        // leave it at the start.
                        ed_msgShredDays.SetSelection(ed_msgShredDays.Text.Length);
                    }
                    break;

                case Resource.Id.ed_filesShredDays:
                    if (!string.IsNullOrEmpty(ed_filesShredDays.Text))
                    {
                        if ((Convert.ToInt32(ed_filesShredDays.Text) > 30))
                        {
                            ed_filesShredDays.Text = ("30");
                            accountSettings.FilesShredDays = Convert.ToInt32(ed_filesShredDays.Text);
                            messageDialog.SendToast(GetString(Resource.String.shred_days_range));
                        }
                        else if (Convert.ToInt32(ed_filesShredDays.Text) < 1) {
                            ed_filesShredDays.Text = ("1");
                            accountSettings.FilesShredDays = Convert.ToInt32(ed_filesShredDays.Text);
                            messageDialog.SendToast(GetString(Resource.String.shred_days_range));
                        }
                        else
                        {
                            accountSettings.FilesShredDays = Convert.ToInt32(ed_filesShredDays.Text);
                        }
                        ed_filesShredDays.SetSelection(ed_filesShredDays.Text.Length);
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds one day to the message or files interval. For example, "29" becomes "30". At "30",
        /// or when the field is empty, the field is reset to the stored value instead, so the count
        /// never goes above 30 here.
        /// </summary>
        private void Ib_Increase_Shred_days_Click(object sender, EventArgs e)
        {
            var switchId = ((ImageButton)sender).Id;
            switch (switchId)
            {
                case Resource.Id.ib_msg_plus:
                    if (!string.IsNullOrEmpty(ed_msgShredDays.Text) && ed_msgShredDays.Text != ("30"))
                    {
                        int msgsheredDays = Convert.ToInt32(ed_msgShredDays.Text);
                        msgsheredDays += 1;
                        ed_msgShredDays.Text = (msgsheredDays.ToString());
                    }
                    else { ed_msgShredDays.Text = accountSettings.MessagesShredDays.ToString(); }
                    // The text assignment above has already fired Ed_ShredDays_TextChanged; this
                    // line stores the value again from the field.
                    accountSettings.MessagesShredDays = Convert.ToInt32(ed_msgShredDays.Text);
                    ed_msgShredDays.SetSelection(ed_msgShredDays.Text.Length);
                    break;

                case Resource.Id.ib_files_plus:
                    if (!string.IsNullOrEmpty(ed_filesShredDays.Text) && ed_filesShredDays.Text != ("30"))
                    {
                        int fileShredDays = Convert.ToInt32(ed_filesShredDays.Text);
                        fileShredDays += 1;
                        ed_filesShredDays.Text = (fileShredDays.ToString());
                    }
                    else { ed_filesShredDays.Text = accountSettings.FilesShredDays.ToString(); }
                    accountSettings.FilesShredDays = Convert.ToInt32(ed_filesShredDays.Text);
                    ed_filesShredDays.SetSelection(ed_filesShredDays.Text.Length);
                    break;
            }
        }

        /// <summary>
        /// Subtracts one day, stopping at 1: "2" becomes "1", and "1" stays "1". The message case
        /// compares the number with 1, while the files case compares the text with "1". An empty
        /// field is reset to the stored value.
        /// </summary>
        private void Ib_Decrease_Shred_days_Click(object sender, EventArgs e)
        {
            var switchId = ((ImageButton)sender).Id;
            switch (switchId)
            {
                case Resource.Id.ib_msg_minus:
                    if (!string.IsNullOrEmpty(ed_msgShredDays.Text) && Convert.ToInt32(ed_msgShredDays.Text) > 1)
                    {
                        int msgsheredDays = Convert.ToInt32(ed_msgShredDays.Text);
                        msgsheredDays -= 1;
                        ed_msgShredDays.Text = (msgsheredDays.ToString());
                    }
                    else { ed_msgShredDays.Text = accountSettings.MessagesShredDays.ToString(); }
                    accountSettings.MessagesShredDays = Convert.ToInt32(ed_msgShredDays.Text);
                    ed_msgShredDays.SetSelection(ed_msgShredDays.Text.Length);
                    break;

                case Resource.Id.ib_files_minus:
                    if (!string.IsNullOrEmpty(ed_filesShredDays.Text) && ed_filesShredDays.Text != ("1"))
                    {
                        int fileShredDays = Convert.ToInt32(ed_filesShredDays.Text);
                        fileShredDays -= 1;
                        ed_filesShredDays.Text = (fileShredDays.ToString());
                    }
                    else { ed_filesShredDays.Text = accountSettings.FilesShredDays.ToString(); }
                    accountSettings.FilesShredDays = Convert.ToInt32(ed_filesShredDays.Text);
                    ed_filesShredDays.SetSelection(ed_filesShredDays.Text.Length);
                    break;
            }
        }
        /// <summary>
        /// View-model events may arrive on any thread, so all view updates are sent to the UI
        /// thread.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    // While busy, the indicator is shown as a gear animation over a translucent
                    // background; otherwise it is hidden.
                    case nameof(viewModel.IsBusy):
                        {
                            if (viewModel.IsBusy)
                            {
                                shredsfindicator.AnimationType = Com.Syncfusion.Sfbusyindicator.Enums.AnimationTypes.Gear;
                                shredsfindicator.SetBackgroundColor(Color.ParseColor("#80ffffff"));
                                shredsfindicator.ViewBoxWidth = 40;
                                shredsfindicator.ViewBoxHeight = 40;
                                shredsfindicator.TextSize = 18;
                                shredsfindicator.IsBusy = true;
                            }
                            else
                            {
                                shredsfindicator.IsBusy = false;
                            }
                        }                        
                        break;
                    // Fires on ShreddedEnabled but reads IsShredModeEnabled. If the value differs
                    // from the switch, assigning Checked runs SharedModeSwitch_CheckedChange just
                    // as a user toggle would, including opening the edit prompt when the switch
                    // turns on.
                    case nameof(viewModel.ShreddedEnabled):
                        {
                            sharedModeSwitch.Checked = viewModel.IsShredModeEnabled;
                        }                        
                        break;
                    case nameof(viewModel.DeletedMessageCount):
                        {
                            // Percentage done. For example, 50 deleted of 200 gives 25.0, shown as
                            // 25% and 50/200. Convert.ToInt32 rounds to the nearest value, with
                            // halves going to the even number. When ShredMessageCount is 0, the
                            // division gives NaN or Infinity, and the conversion throws
                            // OverflowException.
                            var percentage = ((Convert.ToDouble(viewModel.DeletedMessageCount) / Convert.ToDouble(viewModel.ShredMessageCount)) * 100);
                            msgDeleteProgress.Progress = Convert.ToInt32(percentage);
                            txtPercentage.Text = Convert.ToInt32(percentage) + "%";
                            txtNoOfMessages.Text = viewModel.DeletedMessageCount + "/" + viewModel.ShredMessageCount;
                        }
                        break;
                    // Closes the progress dialog, and closes the screen too when it was opened as
                    // a "ShredAction".
                    case nameof(viewModel.IsShreddingDone):
                        {
                            if (dialog != null) { dialog.Dismiss(); }
                            if (viewCalledFrom.Equals("ShredAction")) { this.Finish(); }
                        }
                        break;
                }
            });
        }
        /// <summary>
        /// The subscription is added after OnAppearing and removed in OnStop before OnDisappearing,
        /// so it exists only while the screen is started.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (viewModel != null)
            {
                viewModel.OnAppearing();

                viewModel.PropertyChanged += ViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Does not unsubscribe, so view-model updates still reach the screen while it is paused
        /// and only stop at OnStop.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();


            if (viewModel != null)
            {
                viewModel.PropertyChanged -= ViewModelPropertyChanged;

                viewModel.OnDisappearing();
            }
        }

        /// <summary>
        /// Removes the Util prompt handlers so that later prompts neither call into this destroyed
        /// activity nor keep it referenced.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
            Util.EditNoButtonClicked -= Util_EditNoButtonClicked;
        }

        
    }
}
