/*
 * Launcher activity that picks the first screen at start-up and also receives text or files shared
 * into the app. OnCreate captures the launching intent's action and type and an optional
 * navigation parameter. If the database file exists, it loads the accounts and routes by the last
 * active account's settings, or shows the welcome fragment when there are no accounts or after a
 * wipe. Without the database file, it shows the welcome fragment and sets up the database password
 * through the keystore service. Shared content goes straight on for a single account; otherwise a
 * dialog is shown, and its click handler reads the pending share that ShowAccountSelection stored
 * in fields.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.Droid.Helpers;
using Landatro.CSuite.Droid.Services;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;



namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Registered as the main launcher and as a SEND target for plain text or any MIME type, so
    /// shares from other apps enter through OnCreate here.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/Theme.Splash", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, Icon = "@mipmap/ic_launcher")]
    [IntentFilter(new[] { Intent.ActionSend }, DataMimeTypes = new[] { "text/plain", "*/*" }, Categories = new[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE" })]
    public class WelcomeActivity : BaseActivity
    {
        #region Private members

        AccountSettings accountsettings;
        MessageDialog messageDialog;
        EmailFragment emailfragment;
        IKeystoreCryptoService keyStoreCryptoService;
        string dbpwd;
        string randomstring;
        // Set from the first navigation parameter when one is present, and compared with
        // "WipeAction" and "Logout" to tell which flow opened this screen.
        string viewCalledFrom = string.Empty;
        // Loaded in OnCreate only when the database file exists. Its count decides between
        // navigating directly and showing account selection, and the selection adapter is built on
        // this same list, so click positions index into it.
        List<string> accounts = new List<string>();
        // Holds the pending share between ShowAccountSelection and AcntsListView_ItemClick,
        // together with messsageType.
        string sharedMsgContnet = string.Empty;
        // Taken from the launching intent; an empty type means an ordinary launch rather than a
        // share.
        string shareIntentAction;
        string shareIntentType;
        AccountSelectionAdapter accountsAdapter;
        MessageType messsageType;
        // The account-selection dialog, dismissed when an account is clicked.
        AlertDialog dialog;

        #endregion

        protected override int LayoutResource => Resource.Layout.activity_welcome;


        #region LifeCycle Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // FLAG_SECURE stops the window's contents from appearing in screenshots or the
            // recent-apps preview.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            //Starting Mobile Analytics
            AppCenter.Start("<app-center-app-secret>", typeof(Analytics), typeof(Crashes));

            Intent intent = Intent;
            shareIntentAction = intent.Action;
            shareIntentType = intent.Type;

            // The first element, when present, names the flow that opened this screen.
            var windowValues = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (windowValues != null)
            {
                viewCalledFrom = windowValues[0] as string;
            }

            messageDialog = new MessageDialog();
           
            // Set before the per-account version comparison below, which reads it.
            SharedUtils.AppVersion = AppVersion;

            if (SharedUtils.IsDBFileExists)
            {
                accounts = AppSettings.Instance.GetAccounts();
                if (accounts.Count == 0)
                {
                    // No accounts are left after a wipe, so notifications are cleared and the
                    // actor system is re-initialised without account actors before showing the
                    // welcome fragment.
                    if (viewCalledFrom.Equals("WipeAction"))
                    {
                        LandatroApplication.NotificationService.notificationManager.CancelAll();
                        ActorSystemRefs.IsAccountActorsCreated = false;
                        ActorSystemRefs.Initialize();
                    }
                    NavigateScreen();
                }
                else
                {
                    // Accounts survive this wipe, so account actors are also recreated.
                    if (viewCalledFrom.Equals("WipeAction"))
                    {
                        LandatroApplication.NotificationService.notificationManager.CancelAll();
                        ActorSystemRefs.IsAccountActorsCreated = false;
                        ActorSystemRefs.Initialize();
                        ActorSystemRefs.InitializeAccountActors();
                        NavigateScreen();
                    }
                    else
                    {
                        var lastactiveaccount = AppSettings.Instance.LastActiveAccount;
                        accountsettings = new AccountSettings(lastactiveaccount);
                        ActorSystemRefs.ActiveAccount = lastactiveaccount;
                        // Version tracking: when stored "1.2" differs from app "1.3", Version
                        // becomes "1.3" and IsVersionChanged is set. A null stored version is just
                        // filled in without the flag, and an empty app version skips the step
                        // entirely.
                        if (!string.IsNullOrEmpty(SharedUtils.AppVersion))
                        {
                            if (accountsettings.Version != null)
                            {
                                if (!accountsettings.Version.Equals(SharedUtils.AppVersion))
                                {
                                    accountsettings.Version = SharedUtils.AppVersion;
                                    accountsettings.IsVersionChanged = true;
                                }
                            }
                            else
                            {
                                accountsettings.Version = SharedUtils.AppVersion;
                            }
                        }

                        // Checks run in priority order: re-login, then licence expiry, then
                        // generated shares. When none of them apply, the route is TakePhotoPage.
                        if (accountsettings.IsLogoutOrRelogin)
                        {
                            GoToEmailPage();
                        }
                        else if (accountsettings.IsAccountLicenseExpired)
                        {
                            ActorSystemRefs.Navigation.NavigateTo("LicenseExpiredPage", new object[] { lastactiveaccount });
                        }
                        else if (accountsettings.IsSharesGenerated)
                        {
                            // The passcode counts as enabled only when the flag is on and a
                            // non-empty passcode is stored.
                            if (accountsettings.IsTurnPasscodeEnable && accountsettings.PassCode != string.Empty)
                            {
                                // A normal launch goes to the pin page tagged "Splash"; a share is
                                // processed with the pin step required.
                                if (string.IsNullOrEmpty(shareIntentType))
                                {
                                    ActorSystemRefs.Navigation.NavigateTo("ValidatePinPage", new object[] { "Splash" });
                                }
                                else
                                {
                                    ProcessShareContentData(true); //Process data from Share content
                                }
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(shareIntentType))
                                {
                                    ActorSystemRefs.Navigation.NavigateTo("DashboardPage");
                                }
                                else
                                {
                                    ProcessShareContentData(false);
                                }
                            }

                        }
                        else
                        {
                            ActorSystemRefs.Navigation.NavigateTo("TakePhotoPage");
                        }
                    }
                }
            }
            else
            {
                // First run without a database: the welcome fragment is shown, then the database
                // password is prepared on this thread.
                NavigateScreen();

                keyStoreCryptoService = new KeystoreCryptoService(this);

                // Generates a key, encrypts a 64-character random string into SharedPrefs, then
                // decrypts it back to verify the round trip. Only a matching result is published
                // to SharedUtils.DBPwd and marks the keystore enabled; otherwise the flag stays
                // false and this setup runs again next launch.
                if (!SharedPrefs.IsKeyStoreEnabled)
                {
                    keyStoreCryptoService.GenerateNewKeys(LandatroApplication.alias);
                    randomstring = keyStoreCryptoService.RandomString(64);
                    SharedPrefs.DbPassword = keyStoreCryptoService.Encrypt(LandatroApplication.alias, randomstring);
                    dbpwd = keyStoreCryptoService.Decrypt(LandatroApplication.alias, SharedPrefs.DbPassword);

                    if (string.IsNullOrEmpty(dbpwd))
                    {
                        // After the retries, randomstring and dbpwd hold the last attempt's
                        // values, and the equality check below tests those.
                        RetryKeystoreKeysGeneration();
                    }

                    if (randomstring.Equals(dbpwd))
                    {
                        SharedUtils.DBPwd = randomstring;
                        SharedPrefs.IsKeyStoreEnabled = true;
                    }
                }
                else
                {
                    // Later launches only decrypt the password stored on the first run.
                    var keystroeservice = keyStoreCryptoService.Decrypt(LandatroApplication.alias, SharedPrefs.DbPassword);
                    SharedUtils.DBPwd = keystroeservice;
                }
            }
        }

        // The package's VersionName, or an empty string when no package info is returned.
        private string AppVersion
        {
            get
            {
                PackageInfo info = PackageManager.GetPackageInfo(PackageName, 0);
                if (info != null)
                    return info.VersionName;
                else
                    return string.Empty;
            }
        }


        // Up to five attempts, each creating a fresh service and keys and overwriting the stored
        // password. An empty decryption waits one second before the next attempt, an exception is
        // logged and retried at once, and the first non-empty result stops the loop.
        private void RetryKeystoreKeysGeneration()
        {
            var retry = 5;
            while (retry > 0)
            {
                try
                {
                    keyStoreCryptoService = new KeystoreCryptoService(this);
                    keyStoreCryptoService.GenerateNewKeys(LandatroApplication.alias);
                    randomstring = keyStoreCryptoService.RandomString(64);
                    SharedPrefs.DbPassword = keyStoreCryptoService.Encrypt(LandatroApplication.alias, randomstring);
                    dbpwd = keyStoreCryptoService.Decrypt(LandatroApplication.alias, SharedPrefs.DbPassword);

                    if (string.IsNullOrEmpty(dbpwd))
                    {
                        retry--;
                        System.Threading.Thread.Sleep(1000);
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Information("Exception at Retrying keystoreInitialization:{0}", ex.Message);
                    retry--;
                }
            }
        }

        // Replaces the content view with WelcomeFragment; CommitAllowingStateLoss lets the commit
        // go ahead even if the activity state has already been saved.
        private void NavigateScreen()
        {
            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_to_left,
                           Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_to_right);
            transaction.Replace(global::Android.Resource.Id.Content, new WelcomeFragment());
            transaction.CommitAllowingStateLoss();
        }


        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        private void GoToEmailPage()
        {
            // Shows the re-login message, then replaces the content with the email fragment.
            messageDialog.SendMessage(GetString(Resource.String.settings_relogin_message), null);
            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_to_left,
                            Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_to_right);
            emailfragment = new EmailFragment();
            // Only the "Logout" origin is forwarded to the fragment, as the "ViewFrom" argument.
            if (!string.IsNullOrEmpty(viewCalledFrom) && viewCalledFrom.Equals("Logout"))
            {
                var bundle = new Bundle();
                bundle.PutString("ViewFrom", "Logout");
                emailfragment.Arguments = bundle;
            }
            transaction.Replace(global::Android.Resource.Id.Content, emailfragment);
            transaction.CommitAllowingStateLoss();
        }

        // Acts only on SEND intents; any other action leaves the screen unchanged. Text types read
        // EXTRA_TEXT, and all other types read the EXTRA_STREAM URI. Empty text or a missing URI
        // leads to no navigation for text, and a "format not supported" toast and Finish for
        // files.
        internal void ProcessShareContentData(bool isPinEnabled = false)
        {
            if (Intent.ActionSend.Equals(shareIntentAction))
            {
                MessageType msgType;
                string sharedContent = string.Empty;
                try
                {
                    if (shareIntentType.Contains("text/plain"))
                    {
                        string text = Intent.GetStringExtra(Intent.ExtraText);
                        if (!string.IsNullOrEmpty(text))
                        {
                            msgType = MessageType.Text;
                            sharedContent = text;
                            // Exactly one account navigates directly; zero or several open the
                            // account picker.
                            if (accounts != null && accounts.Count == 1)
                            {
                                if (!isPinEnabled)
                                {
                                    ActorSystemRefs.Navigation.NavigateTo("DashboardPage", new object[] { msgType, sharedContent });
                                }
                                else
                                {
                                    ActorSystemRefs.Navigation.NavigateTo("ValidatePinPage", new object[] { "Share", msgType, sharedContent });
                                }
                            }
                            else
                            {
                                ShowAccountSelection(msgType, sharedContent);
                            }
                        }
                    }
                    else
                    {
                        // The path comes from Util.GetRealPath, falling back to the URI's own path
                        // when that result is empty.
                        var uri = (Android.Net.Uri)Intent.GetParcelableExtra(Intent.ExtraStream);
                        if (uri != null)
                        {
                            var mymetype = Util.GetMimeType(this, uri);
                            string filePath = uri.Path;
                            filePath = Util.GetRealPath(this, uri);
                            if (string.IsNullOrEmpty(filePath))
                            {
                                filePath = uri.Path;
                            }
                            if (!string.IsNullOrEmpty(filePath))
                            {
                                // A true result from Util.FileSizeCal rejects the file with the
                                // insufficient-memory toast and closes the activity.
                                var isfilesizegreaterthan10MB = Util.FileSizeCal(filePath);
                                if (!isfilesizegreaterthan10MB)
                                {
                                    sharedContent = filePath;
                                    msgType = MessageType.SharedFile;

                                    if (accounts != null && accounts.Count == 1)
                                    {
                                        if (!isPinEnabled)
                                        {
                                            ActorSystemRefs.Navigation.NavigateTo("DashboardPage", new object[] { msgType, sharedContent });
                                        }
                                        else
                                        {
                                            ActorSystemRefs.Navigation.NavigateTo("ValidatePinPage", new object[] { "Share", msgType, sharedContent });
                                        }
                                    }
                                    else
                                    {
                                        ShowAccountSelection(msgType, sharedContent);
                                    }
                                }
                                else
                                {
                                    Toast.MakeText(this, GetString(Resource.String.insufficient_memory_msg), ToastLength.Short).Show();
                                    Finish();
                                }
                            }
                            else
                            {
                                Toast.MakeText(this, GetString(Resource.String.transfer_format_not_supported_msg), ToastLength.Short).Show();
                                Finish();
                            }
                        }
                        else
                        {
                            Toast.MakeText(this, GetString(Resource.String.transfer_format_not_supported_msg), ToastLength.Short).Show();
                            Finish();
                        }
                    }
                }
                catch (FileNotFoundException ex)
                {
                    Toast.MakeText(this, GetString(Resource.String.shared_file_not_exists_msg), ToastLength.Short).Show();
                    Finish();
                }
                catch (Exception ex)
                {
                    Toast.MakeText(this, Resource.String.transfer_not_supported_msg, ToastLength.Long).Show();
                    Finish();
                }
            }
        }

        // Stores the pending share in fields because the click handler runs later. The dialog
        // cannot be cancelled, so the user must pick an account.
        private void ShowAccountSelection(MessageType msgType, string sharedContent)
        {
            messsageType = msgType;
            sharedMsgContnet = sharedContent;
            AlertDialog.Builder builder = new AlertDialog.Builder(this, Resource.Style.DialogTheme);
            builder.SetCancelable(false);
            builder.SetTitle(Resource.String.select_account_msg);
            var content = LayoutInflater.Inflate(Resource.Layout.select_account_list, null);
            var acntsList = content.FindViewById<ListView>(Resource.Id.listaccounts);
            accountsAdapter = new AccountSelectionAdapter(this, accounts);
            acntsList.Adapter = accountsAdapter;
            // Unsubscribing first keeps a single handler attached if this runs again.
            acntsList.ItemClick -= AcntsListView_ItemClick;
            acntsList.ItemClick += AcntsListView_ItemClick;
            builder.SetView(content);
            dialog = builder.Create();
            dialog.Show();
        }

        // The clicked position indexes accounts directly because the adapter was built from that
        // list.
        private void AcntsListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            if (dialog != null && dialog.IsShowing)
            {
                dialog.Dismiss();
            }
            var selectedemail = accounts[e.Position];

            if (!string.IsNullOrEmpty(selectedemail))
            {
                AccountSettings accountSettings = new AccountSettings(selectedemail);
                // As with a single account, the share waits for the chosen account's passcode
                // when one is turned on.
                bool isPinEnabled = accountSettings.IsTurnPasscodeEnable && accountSettings.PassCode != string.Empty;
                string page = isPinEnabled ? "ValidatePinPage" : "DashboardPage";
                object[] args = isPinEnabled ? new object[] { "Share", messsageType, sharedMsgContnet } : new object[] { messsageType, sharedMsgContnet };
                if (selectedemail.Equals(ActorSystemRefs.ActiveAccount))
                {
                    ActorSystemRefs.Navigation.NavigateTo(page, args);
                }
                else
                {
                    ActorSystemRefs.ActiveAccount = selectedemail;
                    Toast.MakeText(this, GetString(Resource.String.opening_msg) + " " + accountSettings.DisplayName + " account in " + accountSettings.TenantName, ToastLength.Long).Show();
                    ActorSystemRefs.System.ActorSelection("/user/*").Tell(SwitchAccount.Instance);
                    ActorSystemRefs.Navigation.NavigateTo(page, args);
                }
            }
            else
            {
                // An empty selected entry ends the share with an error toast and closes the
                // activity.
                Toast.MakeText(this, GetString(Resource.String.error_transfer_content_msg), ToastLength.Short).Show();
                Finish();
            }
        }

        #endregion
    }
}
