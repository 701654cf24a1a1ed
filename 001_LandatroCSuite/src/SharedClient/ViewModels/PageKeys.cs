using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// Page keys the view models navigate to; the values are those of AppViews.
    /// </summary>
    public static class PageKeys
    {
        public const string SettingsPage = AppViews.SettingsPageKey;
        public const string GroupInfoPage = AppViews.GroupInfoPageKey;
        public const string FriendsPage = AppViews.FriendsPageKey;
    }
}
