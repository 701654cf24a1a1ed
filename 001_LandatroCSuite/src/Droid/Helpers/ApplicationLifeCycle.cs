/*
 * Declares two parameterless callbacks for the app moving to background and to foreground.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Runtime;
using Android.Media;

namespace Landatro.CSuite.Droid.Helpers
{
    public delegate void OnBecameBackground();
    public delegate void OnBecameForeground();
}
