/*
 * Turns the image whose path is passed by navigation into shares, shows them, then joins them.
 * Each stage starts from a property-change notice raised by SharesGenerationViewModel. The
 * SourceImagePath notice records the image's folder and runs GenerateSharesCommand. The
 * ShareOneImagePath notice shows both shares two seconds apart, hashes share one together with 64
 * random bytes, sets up the encryption service, stores both hashes in the account's Realm database
 * and runs JoinSharesCommand. The JoinSharesDone notice shows the joined image and opens the
 * dashboard. A failure in the hashing step shows a toast and closes the screen.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Droid.Services;
using Landatro.CSuite.SharedClient.ViewModels;
using System.Text;
using System.Security.Cryptography;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Javax.Crypto;
using System.Threading;

namespace Landatro.CSuite.Droid
{
    using Landatro.CSuite.SharedClient;
    using System.IO;
    using Com.Syncfusion.Sfbusyindicator;
    using Com.Syncfusion.Sfbusyindicator.Enums;

    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,ScreenOrientation = ScreenOrientation.Portrait,Theme = "@style/RegLandatroTheme")]
    public class ShareGenerationActivity : BaseActivity
    {
        SfBusyIndicator busyIndicator;
        public const string Imagepath = "ImagePath";
        public const string navigationFrom = "Navigation From";
        public string viewFrom;
        string sharePath = string.Empty;
        SharesGenerationViewModel viewModel;
        ImageView iv_Shares;
        /// <summary>
        /// This is static, so it outlives this instance. InitializeMRNG builds the
        /// EncryptionService from it, so it must be set before the ShareOneImagePath notice
        /// arrives.
        /// </summary>
        static string sharespath;
        EncryptionService _encryptionService;
        TextView tvSharesStatus;
        static MessageDialog messageDialog;
        LinearLayout mainlayout;
        protected override int LayoutResource => Resource.Layout.Shares_generate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The secure window flag keeps the share images out of screenshots and off non-secure
            // displays.
            this.Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            ImageManipulationService imageService = new ImageManipulationService();
            SharesGenerationService sharesService = new SharesGenerationService();
            messageDialog = new MessageDialog();
            // With no parameter, sharePath stays empty and the empty-path check in the handler
            // starts nothing.
            var initialPath = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if(initialPath != null)
            {
                sharePath = initialPath[0] as string;
            }
            viewModel = new SharesGenerationViewModel(sharesService, imageService);
            // The handler is attached before SourceImagePath is assigned below. That way the
            // notice from that assignment can start share generation.
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            TextView tlHeader = FindViewById<TextView>(Resource.Id.tvtoolheadername);
            tlHeader.Text = this.Resources.GetString(Resource.String.txtworkspaceheadername);
            mainlayout = FindViewById<LinearLayout>(Resource.Id.maincontainer);
            mainlayout.SetBackgroundResource(Resource.Color.LandatroRedColor);
            iv_Shares = FindViewById<ImageView>(Resource.Id.ivAccount);
            
            viewModel.SourceImagePath = sharePath;
            // The indicator comes from the layout and stays idle until the view model reports
            // IsBusy.
            busyIndicator = FindViewById<SfBusyIndicator>(Resource.Id.syncfusionloader);
            busyIndicator.IsBusy = false;
            busyIndicator.TextColor = this.Resources.GetColor(Resource.Color.FontColor);
        }

        void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this != null)
            {
                // The lambda is async, so the Wait calls below pause the sequence without blocking
                // the UI thread.
                this.RunOnUiThread(async () =>
                {
                    switch (e.PropertyName)
                    {
                        case nameof(viewModel.SourceImagePath):
                            if (!string.IsNullOrEmpty(viewModel.SourceImagePath))
                            {
                                sharespath = viewModel.SourceImagePath;
                                if (sharespath != null)
                                {
                                    // For example, a source of a/b/img.png gives the folder a/b/
                                    // with a trailing slash. Util and the view model both store
                                    // that folder.
                                    var folderName = Path.GetDirectoryName(sharespath);
                                    Util.set_hash_filepath(folderName + "/");
                                    viewModel.SharesFolderPath = folderName + "/";
                                    await SharesGenerationProcess();
                                }
                                else
                                {
                                    mainlayout.RemoveView(busyIndicator);
                                    messageDialog.SendToast(this.GetString(Resource.String.createdsuccess));
                                    Finish();
                                }
                            }
                            break;
                        case nameof(viewModel.IsBusy):
                            // Only the change to busy is handled here. The indicator is not
                            // stopped when IsBusy turns false.
                            if (viewModel.IsBusy)
                            {
                                busyIndicator.IsBusy = viewModel.IsBusy;
                                busyIndicator.SetBackgroundColor(this.Resources.GetColor(Resource.Color.BusyIndicatorColor));
                                busyIndicator.ViewBoxWidth = 40;
                                busyIndicator.ViewBoxHeight = 40;
                                busyIndicator.AnimationType = AnimationTypes.Gear;
                            }
                            break;
                        case nameof(viewModel.ShareOneImagePath):
                            // Each Wait holds a pool thread for 2000 ms, so share one, share two
                            // and the hashing step appear two seconds apart. Both images are
                            // scaled to 350 by 350 for display.
                            await Wait(2000);
                            var toshowimage = Util.GetScaledBitmapImage(viewModel.ShareOneImagePath, 350, 350);
                            iv_Shares.SetImageBitmap(toshowimage);
                            
                            await Wait(2000);
                            var toshowimage1 = Util.GetScaledBitmapImage(viewModel.ShareTwoImagePath, 350, 350);
                            iv_Shares.SetImageBitmap(toshowimage1);
                            
                            await Wait(2000);
                            // Only share one's bytes are hashed, and share two is shown but not
                            // used here.
                            var sharesimage = await Util.GetByteArrayFromImage(viewModel.ShareOneImagePath);
                            var csharesimage = sharesimage;
                            // The 64 bytes come from a cryptographic random generator, and
                            // InitializeMRNG hashes them with SHA-512.
                            var rnd = System.Security.Cryptography.RandomNumberGenerator.Create();
                            byte[] randomnumber = new byte[64];
                            rnd.GetBytes(randomnumber);
                            if (csharesimage != null)
                            {
                                // InitializeMRNG returns -1 for every kind of failure and 0
                                // otherwise. So any value other than -1 means the hashes were
                                // stored and the join can go ahead.
                                var getsetStatus = InitializeMRNG(csharesimage, randomnumber); 
                                if (getsetStatus!=-1)
                                {
                                    // The account settings are reloaded for the active account,
                                    // and the stored IsSharesGenerated flag picks the indicator
                                    // title shown while the join runs.
                                    viewModel.settings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                                    if (viewModel.settings != null)
                                    {
                                        if (viewModel.settings.IsSharesGenerated)
                                        {
                                            busyIndicator.Title =this.Resources.GetString(Resource.String.sharesnotgenerated);
                                        }
                                        else
                                        {
                                            busyIndicator.Title =this.Resources.GetString(Resource.String.sharesalreadygenerated);
                                        }
                                    }
                                    viewModel.JoinSharesCommand.Execute(null);                    
                                }
                                else
                                {
                                    messageDialog.SendToast(this.GetString(Resource.String.encriptionfail));
                                    Finish();
                                }
                            }
                            else
                            {
                                messageDialog.SendToast(this.GetString(Resource.String.encriptionfail));
                                Finish();
                            }                           
                            break;
                        case nameof(viewModel.JoinSharesDone):
                            // This is the last stage: the joined image is displayed and the
                            // dashboard command runs straight away.
                            var toshowimage2 = Util.GetScaledBitmapImage(viewModel.JoinedImagePath, 350, 350);
                            iv_Shares.SetImageBitmap(toshowimage2);
                            viewModel.ShowDashboardPageCommand.Execute(null);
                            break;
                    }
                });
            }
        }
         /// <summary>
         /// Runs Thread.Sleep on a pool thread for the given number of milliseconds. Awaiting the
         /// task delays the caller without blocking the UI thread.
         /// </summary>
         public Task Wait(int time)
        {
            return Task.Run(() =>
            {
                Thread.Sleep(time);
            });
        }
        
        /// <summary>
        /// Task.Run only posts the work to the UI thread, so the returned task completes once it is
        /// posted, not when GenerateSharesCommand finishes. Exceptions from the command are caught
        /// and written to the console.
        /// </summary>
        Task SharesGenerationProcess()
        {
            return Task.Run(() =>
            {
                this.RunOnUiThread(() =>
                {
                    try
                    {
                        busyIndicator.TextSize = 18;
                        busyIndicator.Title = GetString(Resource.String.createshares);
                        viewModel.GenerateSharesCommand.Execute(null);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                });                
            });
        }
        /// <summary>
        /// Returns 0 when the encryption service accepts the two SHA-512 digests and both are
        /// stored, and -1 in every other case, including exceptions. The new EncryptionService is
        /// placed on ActorSystemRefs before its initialise status is known.
        /// </summary>
        public int InitializeMRNG(byte[] shareData, byte[] randomData)
		{
            try
            {
                ActorSystemRefs.EncryptionService =  _encryptionService = new EncryptionService(sharespath);         
                var act = ActorSystemRefs.ActiveAccount;
                var realm = Landatro.CSuite.SharedClient.Helpers.RealmDatabase.GetInstance(act);
                SHA512 shaM = new SHA512Managed();
                byte[] shareshash = shaM.ComputeHash(shareData);
                byte[] randomhash = shaM.ComputeHash(randomData);
                var accountsettings = new AccountSettings(act);
                if (shareshash != null && randomhash != null)
                {
                    // Only status 0 leads on to storing the hashes. Any other status from
                    // MRNG_Initialize is reported as -1.
                    int status = _encryptionService.MRNG_Initialize(shareshash, randomhash);
                    if (status == 0)
                    {                
                        SharesHash shareshashvalue = new SharesHash()
                        {
                            Key = "ShareHash",
                            Value = shareshash
                        };
                        SharesHash randomhashvalue = new SharesHash()
                        {
                            Key = "RandomHash",
                            Value = randomhash
                        };
                        // Both hashes are written in one Realm write transaction under the fixed
                        // keys ShareHash and RandomHash. With update set to true, Realm replaces a
                        // stored object whose primary key matches instead of adding a second copy.
                        realm.Write(() =>
                        {
                            var result = realm.All<SharesHash>().Where(x => x.Key == "ShareHash");
                            if (result != null)
                            {
                                realm.Add(shareshashvalue, update: true);
                                realm.Add(randomhashvalue, update: true);
                            }
                            else
                            {
                                realm.Add(shareshashvalue);
                                realm.Add(randomhashvalue);
                            }
                        });
                        return status;
                    }
                    return -1;
                }
                return -1;
            }
            catch (Exception e)
            {
                return -1;
            }
        }
        /// <summary>
        /// OnStop drops the subscription, so a JoinSharesDone notice raised while stopped is
        /// missed. The Completed check here repeats that stage on resume.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (viewModel != null)
            {
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.PropertyChanged += ViewModelPropertyChanged;
                viewModel.OnAppearing();
                if(viewModel.JoinSharesDone=="Completed")
                {
                    var toshowimage2 = Util.GetScaledBitmapImage(viewModel.JoinedImagePath, 350, 350);
                    iv_Shares.SetImageBitmap(toshowimage2);
                    viewModel.ShowDashboardPageCommand.Execute(null);
                }
            }
        }
        /// <summary>
        /// The handler is detached before OnDisappearing, so the view model's notices stop reaching
        /// this screen while it is not visible.
        /// </summary>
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
        /// The override does not call the base method, so Back does nothing on this screen and the
        /// user cannot leave while shares are being made.
        /// </summary>
        public override void OnBackPressed()
        {
            
        }
    }
}
