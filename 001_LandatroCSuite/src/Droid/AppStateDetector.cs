using Android.App;
using Android.OS;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.Droid.Helpers;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Follows every activity of the app: the one created or resumed last is the current one
    /// (navigation and dialogs start from it), and the app is in the foreground while at least
    /// one activity is started. Each switch is recorded in SharedUtils.AppState and reported to
    /// the server as the user's online state.
    /// </summary>
    public class AppStateDetector : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        private int startedActivities;

        public static Activity CurrentActivity { get; private set; }

        public static event OnBecameForeground BecameForeground;
        public static event OnBecameBackground BecameBackground;

        /// <summary>
        /// Registered once by the application, for all its activities.
        /// </summary>
        public AppStateDetector(Application application)
        {
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CurrentActivity = activity;
        }

        public void OnActivityResumed(Activity activity)
        {
            CurrentActivity = activity;
        }

        public void OnActivityStarted(Activity activity)
        {
            if (++startedActivities == 1)
            {
                SharedUtils.AppState = AppStateType.Active;
                Util.SendAppState(ClientEventType.AppForeGround, true);
                BecameForeground?.Invoke();
            }
        }

        public void OnActivityStopped(Activity activity)
        {
            if (--startedActivities == 0)
            {
                SharedUtils.AppState = AppStateType.Background;
                Util.SendAppState(ClientEventType.AppBackGround, false);
                BecameBackground?.Invoke();
            }
        }

        public void OnActivityDestroyed(Activity activity)
        {
            if (CurrentActivity == activity)
            {
                CurrentActivity = null;
            }
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }
    }
}
