/*
 * Base support-library fragment that gives subclasses an overridable Init hook, empty by default.
 */
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace Landatro.CSuite.Droid
{
    public class BaseFragment : Fragment
    {
        public virtual void Init()
        {

        }
    }
}
