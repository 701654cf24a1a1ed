using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// A contact's, a group's or the user's own profile picture, full size. Opened with [user id];
    /// opened with nothing (from the call log) it shows the default picture.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class ProfileFullActivity : BaseActivity
    {
        ProfileFullViewModel viewModel;
        ImageView imageView;

        protected override int LayoutResource => Resource.Layout.activity_profile_full_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new ProfileFullViewModel();
            imageView = FindViewById<ImageView>(Resource.Id.imageView);
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            var userId = parameters?[0] as string;
            var profileImage = string.IsNullOrEmpty(userId) ? null : Util.GetProfileThumbnail(userId);
            if (profileImage != null)
            {
                imageView.SetImageBitmap(profileImage);
            }
            else
            {
                imageView.SetImageResource(Resource.Drawable.profile_default_pic);
            }
        }
    }
}
