using Android.OS;
using Android.Support.V7.App;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Base for the app's screens: each one names its layout, which becomes the content view as
    /// soon as the activity is created, so FindViewById works right after base.OnCreate.
    /// </summary>
    public abstract class BaseActivity : AppCompatActivity
    {
        protected abstract int LayoutResource { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(LayoutResource);
        }
    }
}
