using Android.Content;
using Android.Net;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Services;

namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// Lets the chat link ask the phone whether a network is up before it reconnects.
    /// </summary>
    public class AndroidPlatformService : IPlatformService
    {
        private readonly Context context;

        public AndroidPlatformService(Context context)
        {
            this.context = context;
        }

        public void RefreshNetworkState()
        {
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            var activeNetwork = connectivityManager.ActiveNetworkInfo;
            ActorSystemRefs.NetworkAvailable = activeNetwork != null && activeNetwork.IsConnected;
        }
    }
}
