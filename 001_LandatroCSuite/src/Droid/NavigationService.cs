using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Opens the screen registered for a page key. The arguments of a navigation cannot travel in
    /// the Intent, so they are kept here under a fresh key that the Intent carries as an extra; the
    /// target screen reads them once with GetAndRemoveParameter.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private const string ParameterKey = "NavigationParameterKey";
        private readonly Dictionary<string, Type> pagesByKey = new Dictionary<string, Type>();
        private readonly Dictionary<string, object> parametersByKey = new Dictionary<string, object>();

        public NavigationService()
        {
            ConfigurePageKeys();
        }

        /// <summary>
        /// The key of the screen on top, or null when that screen has no key.
        /// </summary>
        public string CurrentPageKey
        {
            get
            {
                var activity = AppStateDetector.CurrentActivity;
                return activity == null ? null : pagesByKey.FirstOrDefault(page => page.Value == activity.GetType()).Key;
            }
        }

        /// <summary>
        /// Screens that the code base has are registered here; a key without a screen throws in
        /// NavigateTo.
        /// </summary>
        public void ConfigurePageKeys()
        {
            pagesByKey[AppViews.WelcomePageKey] = typeof(WelcomeActivity);
            pagesByKey[AppViews.DashboardPageKey] = typeof(DashbaordActivity);
            pagesByKey[AppViews.ConversationPageKey] = typeof(ConversationActivity);
            pagesByKey[AppViews.FriendsPageKey] = typeof(FriendsActivity);
            pagesByKey[AppViews.TakePhotoPageKey] = typeof(TakePhotoActivity);
            pagesByKey[AppViews.SignaturePageKey] = typeof(TakeSignatureActivity);
            pagesByKey[AppViews.SignaturePadPageKey] = typeof(SignaturePadActivity);
            pagesByKey[AppViews.CustomCamPageKey] = typeof(CustomCamActivity);
            pagesByKey[AppViews.SharesGenerationPageKey] = typeof(ShareGenerationActivity);
            pagesByKey[AppViews.LicenseExpiredPageKey] = typeof(LicenseExpiredActivity);
            pagesByKey[AppViews.LicenseValidatePageKey] = typeof(LicenseValidateActivity);
            pagesByKey[AppViews.DevicesInfoPageKey] = typeof(DevicesInfoActivity);
            pagesByKey[AppViews.ContactInfoPageKey] = typeof(ContactInfoActivity);
            pagesByKey[AppViews.FileSendConfirmationPageKey] = typeof(FileSendConfirmationActivity);
            pagesByKey[AppViews.NotesDetailedPageKey] = typeof(NoteDetailedActivity);
            pagesByKey[AppViews.SecurityAndPrivacyPageKey] = typeof(SecurityPrivacyActivity);
            pagesByKey[AppViews.ShredModePageKey] = typeof(ShredModeActivity);
            pagesByKey[AppViews.ForgotPasswordPageKey] = typeof(ForgotPasswordActivity);
            pagesByKey[AppViews.InCallPageKey] = typeof(global::Landatro.CallInProgressActivity);
            pagesByKey[AppViews.IncomingPageKey] = typeof(global::Landatro.IncomingCallActivity);
            pagesByKey[AppViews.SettingsPageKey] = typeof(SettingsActivity);
            pagesByKey[AppViews.DialingPageKey] = typeof(DialingActivity);
            pagesByKey[AppViews.ProfileFullPageKey] = typeof(ProfileFullActivity);
            pagesByKey[AppViews.GroupInfoPageKey] = typeof(GroupInfoActivity);
            pagesByKey[AppViews.GroupMesageStatusPageKey] = typeof(GroupMessageStatusActivity);
            pagesByKey[AppViews.FileFullViewPageKey] = typeof(FileFullViewActivity);
            pagesByKey[AppViews.FileTrackPageKey] = typeof(FileTrackActivity);
            pagesByKey[AppViews.LocationPageKey] = typeof(LocationActivity);
            pagesByKey[AppViews.ContactSharePageKey] = typeof(ContactShareActivity);
            pagesByKey[AppViews.CallInfoPageKey] = typeof(CallInfoActivity);
            pagesByKey[AppViews.CropImagePageKey] = typeof(CropImageActivity);
            pagesByKey[AppViews.DataServerSelectionPageKey] = typeof(DataServerSelectionActivity);
            pagesByKey[AppViews.EmailPageKey] = typeof(EmailFragment);
            pagesByKey[AppViews.TeamSelectionPageKey] = typeof(TeamSelectionActivity);
            pagesByKey[AppViews.SignInPageKey] = typeof(SignInActivity);
            pagesByKey[AppViews.ValidatePinPageKey] = typeof(ValidatePinActivity);
            pagesByKey[AppViews.SetPasscodePageKey] = typeof(SetPasscodeActivity);
            pagesByKey[AppViews.PasscodeOrFingerPrintPageKey] = typeof(PasscodeOrFingerPrintActivity);
            pagesByKey[AppViews.ChangePasswordPageKey] = typeof(ChangePasswordActivity);
        }

        public void NavigateTo(string pageKey)
        {
            NavigateTo(pageKey, null);
        }

        /// <summary>
        /// ClearStack opens the screen as the only one left, so Back cannot return to the screens
        /// before it. Callers on other threads are fine: the screen is started on the UI thread.
        /// </summary>
        public void NavigateTo(string pageKey, object[] parameter, NavigationType type = NavigationType.None)
        {
            if (!pagesByKey.ContainsKey(pageKey))
            {
                throw new ArgumentException($"No screen is registered for the page key {pageKey}.", nameof(pageKey));
            }
            var activity = AppStateDetector.CurrentActivity;
            // A fragment page is shown over the screen on top and reads its arguments from that
            // screen's Intent.
            var isFragment = typeof(Android.Support.V4.App.Fragment).IsAssignableFrom(pagesByKey[pageKey]);
            var intent = isFragment ? activity.Intent : new Intent(activity ?? Util.Context, pagesByKey[pageKey]);
            if (parameter != null)
            {
                var key = Guid.NewGuid().ToString();
                lock (parametersByKey)
                {
                    parametersByKey[key] = parameter;
                }
                intent.PutExtra(ParameterKey, key);
            }
            if (isFragment)
            {
                var fragment = (Android.Support.V4.App.Fragment)Activator.CreateInstance(pagesByKey[pageKey]);
                activity.RunOnUiThread(() => ((Android.Support.V4.App.FragmentActivity)activity).SupportFragmentManager.BeginTransaction()
                    .Replace(global::Android.Resource.Id.Content, fragment).AddToBackStack(null).CommitAllowingStateLoss());
                return;
            }
            if (type == NavigationType.ClearStack)
            {
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            }
            if (activity == null)
            {
                // Only the application is there to start from, which needs a task of its own.
                intent.AddFlags(ActivityFlags.NewTask);
                Util.Context.StartActivity(intent);
            }
            else
            {
                activity.RunOnUiThread(() => activity.StartActivity(intent));
            }
        }

        /// <summary>
        /// Returns the arguments the Intent's navigation carried and forgets them, so a second read
        /// (for example after the screen is recreated) gives default(T).
        /// </summary>
        public T GetAndRemoveParameter<T>(Intent intent)
        {
            var key = intent?.GetStringExtra(ParameterKey);
            if (string.IsNullOrEmpty(key))
            {
                return default(T);
            }
            lock (parametersByKey)
            {
                if (!parametersByKey.TryGetValue(key, out var parameter))
                {
                    return default(T);
                }
                parametersByKey.Remove(key);
                return (T)parameter;
            }
        }

        public void GoBack()
        {
            var activity = AppStateDetector.CurrentActivity;
            activity?.RunOnUiThread(() => activity.Finish());
        }

        public void ShowLicenceExpiredPage()
        {
            NavigateTo(AppViews.LicenseExpiredPageKey, new object[] { ActorSystemRefs.ActiveAccount }, NavigationType.ClearStack);
        }

        /// <summary>
        /// Shows the server's licence message over the current screen; when the licence stops the
        /// app, the message cannot be dismissed by Back or a tap outside it.
        /// </summary>
        public void ShowExpiryMessgae(string message, string accountId, string title, bool stopAppUsage)
        {
            var activity = AppStateDetector.CurrentActivity;
            activity?.RunOnUiThread(() =>
            {
                new AlertDialog.Builder(activity)
                    .SetTitle(title)
                    .SetMessage(message)
                    .SetCancelable(!stopAppUsage)
                    .SetPositiveButton(activity.GetString(Resource.String.ok), (sender, e) => { })
                    .Create()
                    .Show();
            });
        }
    }
}
