/*
 * Holds the string keys that name each app page, of the kind INavigationService.NavigateTo takes
 * as its page key. Keys are compared by their string value, so each constant needs a distinct
 * string; the groups below only order them for reading.
 */
namespace Landatro.CSuite.SharedClient.Helpers
{
    /// <summary>
    /// The members are const, so their values are copied into every calling assembly at build time;
    /// after changing a value, rebuild whatever uses it or the old strings stay in use there.
    /// </summary>
    public static class AppViews
    {
        // Registration

        public const string AddAccountPageKey = "AddAccountPage";
        public const string WelcomePageKey = "WelcomePage";
        public const string EmailPageKey = "EmailPage";
        /// <summary>
        /// The value ends in ForEnterPrisePage rather than matching the constant's name, so look
        /// the page up by the value, not the name.
        /// </summary>
        public const string EmailPageForEnterPriseKey = "EmailPageForEnterPrisePage";
        public const string TeamSelectionPageKey = "TeamSelectionPage";
        public const string SignInPageKey = "SignInPage";
        public const string SmsOtpPageKey = "SmsOtpPage";
        public const string CreateAccountPageKey = "CreateAccountPage";
        public const string ResetPasswordPageKey = "ResetPasswordPage";
        public const string TakePhotoPageKey = "TakePhotoPage";
        public const string SignaturePageKey = "SignaturePage";
        public const string SignaturePadPageKey = "SignaturePadPage";
        public const string SharesGenerationPageKey = "SharesGenerationPage";
        public const string CustomCamPageKey = "CustomCamPage";


        /// <summary>
        /// Keys for pages reached after sign-in: conversations, calls, contacts, files, security
        /// settings and location.
        /// </summary>
        public const string DashboardPageKey = "DashboardPage";
        public const string ConversationPageKey = "ConversationPage";
        public const string AddParticipantsPageKey = "AddParticipantsPage";
        public const string FriendsPageKey = "FriendsPage";
        public const string FileSendConfirmationPageKey = "FileSendConfirmationPage";
        public const string DialingPageKey = "DialingPage";
        public const string IncomingPageKey = "IncomingPage";
        public const string InCallPageKey = "InCallPage";
        public const string DevicesInfoPageKey = "DevicesInfoPage";
        public const string ContactInfoPageKey = "ContactInfoPage";
        public const string GroupInfoPageKey = "GroupInfoPage";
        public const string FileFullViewPageKey = "FileFullViewPage";
        public const string SecurityAndPrivacyPageKey = "SecurityAndPrivacyPage";
        public const string ChangePasswordPageKey = "ChangePasswordPage";
        public const string PasscodeOrFingerPrintPageKey = "PasscodeOrFingerPrintPage";
        public const string ShredModePageKey = "ShredModePage";
        public const string SetPasscodePageKey = "SetPasscodePage";
        public const string CallInfoPageKey = "CallInfoPage";
        public const string NotesDetailedPageKey = "NotesDetailedPage";
        public const string ContactSharePageKey = "ContactSharePage";
        public const string FileTrackPageKey = "FileTrackPage";
        public const string LocationPageKey = "LocationPage";

        public const string ProfileFullPageKey = "ProfileFullPage";
        public const string GroupMesageStatusPageKey = "GroupMesageStatusPage";
        public const string ValidatePinPageKey = "ValidatePinPage";
        public const string PasscodePageKey = "PasscodePage";
        public const string SettingsPageKey = "SettingsPage";
        public const string CropImagePageKey = "CropImagePage";
        public const string DataServerSelectionPageKey = "DataServerSelectionPage";
        /// <summary>
        /// Its value is ForgotPassword with no Page suffix, unlike the keys around it, so anything
        /// compared against it must use this exact string.
        /// </summary>
        public const string ForgotPasswordPageKey = "ForgotPassword";
        public const string LicenseExpiredPageKey = "LicenseExpiredPage";
        public const string LicenseValidatePageKey = "LicenseValidatePage";





    }
}
