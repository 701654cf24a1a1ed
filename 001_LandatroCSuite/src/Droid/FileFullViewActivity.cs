/*
 * Builds a swipeable pager of a chat's picture, video and file messages from the local database
 * and opens it at the tapped message. The chat id and message token come from the navigation
 * arguments. The message's own group id decides whether group or one-to-one messages are read.
 * trackedMessage links creation to destruction: it is set only when an Open event was sent, and
 * OnDestroy sends the matching Close for it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The pictures, videos and files of a chat, one per page, starting at the tapped one. Opened
    /// with [chat id, message token]. Opening and closing a received file that is tracked is
    /// reported to its sender.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class FileFullViewActivity : BaseActivity
    {
        FileFullViewModel viewModel;
        ViewPager pager;
        /// <summary>
        /// Stays null unless OnCreate reported an Open, so OnDestroy sends a Close only for those
        /// messages.
        /// </summary>
        Message trackedMessage;

        protected override int LayoutResource => Resource.Layout.activity_files_full_view_pager;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new FileFullViewModel();
            pager = FindViewById<ViewPager>(Resource.Id.full_view_pager);
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            var chatId = parameters[0] as string;
            var selectedMessage = RealmDatabase.GetMessage(ActorSystemRefs.ActiveAccount, parameters[1] as string);
            // A token with no stored message counts as a one-to-one chat.
            var isGroup = selectedMessage != null && !string.IsNullOrEmpty(selectedMessage.GroupId);
            // HasFlag keeps any message whose Type includes at least one of the three flags, even
            // when other flags are set.
            viewModel.FilesList = new ObservableCollection<Message>(RealmDatabase.GetMessages(chatId, ActorSystemRefs.ActiveAccount, isGroup).ToList()
                .Where(m => m.Type.HasFlag(MessageType.Image) || m.Type.HasFlag(MessageType.Video) || m.Type.HasFlag(MessageType.File)));
            pager.Adapter = new FileViewPagerAdapter(this, viewModel);
            if (selectedMessage != null)
            {
                // The position is the tapped message's place in the filtered list, not in the
                // whole chat.
                pager.CurrentItem = viewModel.FilesList.IndexOf(selectedMessage);
                // Only tracked files from another sender are reported; the user's own files are
                // not.
                if (!string.IsNullOrEmpty(selectedMessage.TrackId) && selectedMessage.Sender != ActorSystemRefs.ActiveAccount)
                {
                    trackedMessage = selectedMessage;
                    viewModel.SendFileTrackInfoCommand.Execute(Util.GetFileTrackInfo(trackedMessage.TrackId, TransactionType.Open));
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            pager.Adapter.Dispose();
            if (trackedMessage != null)
            {
                // Uses the same TrackId as the Open in OnCreate, so the two events pair up.
                viewModel.SendFileTrackInfoCommand.Execute(Util.GetFileTrackInfo(trackedMessage.TrackId, TransactionType.Close));
            }
        }
    }
}
