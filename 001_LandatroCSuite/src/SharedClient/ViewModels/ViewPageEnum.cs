namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// Pages named by nameof; each name is the page key in AppViews.
    /// </summary>
    public enum ViewPageEnum
    {
        ChangePasswordPage,
        PasscodeOrFingerPrintPage,
        ShredModePage
    }
}
