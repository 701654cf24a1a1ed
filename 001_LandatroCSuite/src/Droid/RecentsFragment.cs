using System.Collections.Generic;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The dashboard's RECENT tab: the recent chats, newest first. A tap opens the chat, a long
    /// press offers to delete it. The dashboard's filter ("All" or "Groups") arrives through
    /// SelectedFilterItem.
    /// </summary>
    public class RecentsFragment : BaseFragment
    {
        RecentsViewModel viewModel = new RecentsViewModel();
        TextListAdapter<RecentActivity> adapter;
        ListView recentsListView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_recents, container, false);
            recentsListView = view.FindViewById<ListView>(Resource.Id.recentsListView);
            // A file's message text is its serialized details: the row names its kind instead.
            adapter = new TextListAdapter<RecentActivity>(Activity, viewModel.RecentsList, recent => recent.DisplayName + ": " + (recent.MessageType.HasFlag(MessageType.Image) ? "Photo"
                : recent.MessageType.HasFlag(MessageType.Video) ? "Video" : recent.MessageType.HasFlag(MessageType.Audio) ? "Audio" : recent.MessageType.HasFlag(MessageType.File) ? "File" : recent.Message));
            recentsListView.Adapter = adapter;
            recentsListView.ItemClick += RecentsListView_ItemClick;
            recentsListView.ItemLongClick += RecentsListView_ItemLongClick;
            return view;
        }

        /// <summary>
        /// The list is reloaded with the filter, "All" or "Groups".
        /// </summary>
        public void SelectedFilterItem(string filter)
        {
            viewModel.SelectRecentsOptionCommand.Execute(filter);
        }

        private void RecentsListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            viewModel.StartConversationCommand.Execute(adapter[e.Position]);
        }

        private void RecentsListView_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var recent = adapter[e.Position];
            new Android.App.AlertDialog.Builder(Activity)
                .SetMessage(GetString(Resource.String.delete) + " " + recent.DisplayName + "?")
                .SetPositiveButton(GetString(Resource.String.alert_ok), (senderAlert, args) => viewModel.DeleteMsgsCommand.Execute(new List<RecentActivity> { recent }))
                .SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) => { })
                .Create()
                .Show();
        }

        public override void OnResume()
        {
            base.OnResume();
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            viewModel.OnAppearing();
        }

        public override void OnPause()
        {
            base.OnPause();
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.OnDisappearing();
        }

        /// <summary>
        /// The actor replaces the whole list on each load.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RecentsViewModel.RecentsList))
            {
                Activity.RunOnUiThread(() => adapter.Items = viewModel.RecentsList);
            }
        }
    }
}
