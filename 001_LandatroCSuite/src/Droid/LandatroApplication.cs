/*
 * Runs once when the Android process starts. It hands platform services to the shared client
 * through the static ActorSystemRefs. If the local database file exists, it first unlocks and
 * migrates the database, then picks a default account and may create the encryption service. The
 * static NavigationService, LocalStorage and NotificationService properties stay null until
 * InitializeLaunchDetails has run inside OnCreate. Last, it registers lifecycle tracking, copies
 * packaged assets and starts the background service.
 */
using Android.App;
using Android.Runtime;
using Landatro.CSuite.Droid.Helpers;
using Landatro.CSuite.Droid.Services;
using Java.Lang;
using Syncfusion.Licensing;
using System;
using static Android.Provider.Settings;

[assembly: UsesFeature("android.hardware.camera")]
[assembly: UsesFeature("android.hardware.camera.autofocus", Required = true)]
namespace Landatro.CSuite.Droid
{
    [Application]
    public class LandatroApplication : Application
    {
        /// <summary>
        /// Key alias passed to the keystore crypto service when decrypting the stored database
        /// password.
        /// </summary>
        public static string alias = "landatro";
        private static NavigationService _navigationService;
        private static LocalStorage _localStorage;
        private static AndroidNotificationService _notificationService;
        public SharedClient.Services.VOIP.IAudioService audioService;
        private IKeystoreCryptoService keyStoreCryptoService;
        private string dbpwd;

        private string randomstring;
        public static NavigationService NavigationService
        {
            get { return _navigationService; }
        }
        public static LocalStorage LocalStorage
        {
            get {
                return _localStorage;
            }
        }

        public static AndroidNotificationService NotificationService
        {
            get { return _notificationService; }
        }

        /// <summary>
        /// Xamarin needs this handle constructor to build the managed Application around its Java
        /// peer.
        /// </summary>
        public LandatroApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {

        }

        public override void OnCreate()
        {
            base.OnCreate();
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // Util and SharedPrefs get their context before any later step reads them, such as
            // IsKeyStoreEnabled or DeviceName.
            Util.Context = this;
            SharedPrefs.context = this;
            // The native libraries are loaded before the database and crypto steps below.
            LoadLibs();
            SharedClient.Helpers.SharedUtils.AppVersion = AppVersion;
            // The order here matters: the password is set before the migration, and the migration
            // runs before AppSettings is read.
            if (SharedClient.Helpers.SharedUtils.IsDBFileExists)
            {
                keyStoreCryptoService = new KeystoreCryptoService(this);
                if (SharedPrefs.IsKeyStoreEnabled)
                {
                    // The stored DbPassword is encrypted and is decrypted with the keystore key
                    // under alias. When the keystore is disabled, DBPwd is left unchanged.
                    var dbPwd = keyStoreCryptoService.Decrypt(alias, SharedPrefs.DbPassword);
                    SharedClient.Helpers.SharedUtils.DBPwd = dbPwd;
                }
                SharedClient.Helpers.RealmDatabase.PerformMigration();
                var AppSettings = SharedClient.AppSettings.Instance;
                // With no last active account saved, the first stored account becomes the default.
                // If there are no accounts, it stays empty and the encryption-service step is
                // skipped.
                if(string.IsNullOrEmpty(AppSettings.LastActiveAccount))
                {
                    var accounts = SharedClient.AppSettings.Instance.GetAccounts();
                    if(accounts!=null && accounts.Count > 0)
                    {
                        AppSettings.LastActiveAccount = accounts[0];
                    }
                }
                // Both branches call this, so the static services exist either way. Here it runs
                // before InitializeAccountActors, which then sees the populated ActorSystemRefs.
                InitializeLaunchDetails();
                SharedClient.ActorSystemRefs.InitializeAccountActors();
                if (!string.IsNullOrEmpty(AppSettings.LastActiveAccount))
                {
                    var accountsetting = new SharedClient.AccountSettings(AppSettings.LastActiveAccount);
                    if (accountsetting.IsSharesGenerated)
                    {
                        var sharedFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                        SharedClient.ActorSystemRefs.EncryptionService = new SharedClient.EncryptionService(sharedFolder);
                    }
                }
            }
            else
            {
                InitializeLaunchDetails();
            }
            RegisterActivityLifecycleCallbacks(new AppStateDetector(this));
            Util.CopyAssetsFromPackage();
            // The start request is sent only when the service does not report itself ready.
            if (!LandatroBackgroundService.IsReady)
            {
                this.StartService(new Android.Content.Intent(Android.Content.Intent.ActionMain).SetClass(this, typeof(LandatroBackgroundService)));
            }

        }
        private string AppVersion
        {
            get
            {
                // Flag 0 asks for no extra package data. An empty string is returned if no info
                // comes back.
                var packageInfo = PackageManager.GetPackageInfo(PackageName, 0);
                if (packageInfo != null)
                    return packageInfo.VersionName;
                return string.Empty;
            }
        }
        private void InitializeLaunchDetails()
        {
            _navigationService = new NavigationService();
            _localStorage = new LocalStorage();
            _notificationService = new AndroidNotificationService(this);
            audioService = new AudioService();
            // These headers identify the platform and the device name on the shared client's
            // connections.
            SharedClient.ActorSystemRefs.ConnectionHeaders.Add("platform", "Android");
            SharedClient.ActorSystemRefs.ConnectionHeaders.Add("devicename", Util.DeviceName);
            SharedClient.ActorSystemRefs.Navigation = _navigationService;
            SharedClient.ActorSystemRefs.NotificationService = _notificationService;
            SharedClient.ActorSystemRefs.LocalStorage = _localStorage;
            SharedClient.ActorSystemRefs.AudioService = audioService;
            SharedClient.ActorSystemRefs.PlatformService = new AndroidPlatformService(this);
            // The flag is only ever set to true here and is never reset to false.
            if (Util.IsAudioPermissionEnabled)
                SharedClient.Helpers.SharedUtils.IsAudioPermissionEnabled = true;
            // Called last, after every ActorSystemRefs service has been assigned.
            SharedClient.ActorSystemRefs.Initialize();
        }

        public static void LoadLibs()
        {
            // LoadLibrary takes the bare name and resolves it to lib<name>.so inside the APK.
            JavaSystem.LoadLibrary("Crypto");
            JavaSystem.LoadLibrary("StealthMaster");
            JavaSystem.LoadLibrary("freeimage");
        }
    }
}
