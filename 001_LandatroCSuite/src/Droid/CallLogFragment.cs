/*
 * Shows the call log as one text line per entry and hands taps and confirmed deletions to a
 * CallsLogViewModel created with the fragment. The adapter gets the view model's CallsList once.
 * Whenever the view model announces a new CallsList, the adapter's Items are swapped on the UI
 * thread. The property-change handler is attached only between OnResume and OnPause. A new list
 * announced while the fragment is paused reaches the screen only if it is announced again after
 * resume.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The dashboard's Calls tab: the latest call with each party. A tap opens the call details,
    /// a long press offers to delete the call from the log.
    /// </summary>
    public class CallLogFragment : BaseFragment
    {
        CallsLogViewModel viewModel = new CallsLogViewModel();
        TextListAdapter<VoiceCallLog> adapter;
        ListView callsListView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_calls_log, container, false);
            callsListView = view.FindViewById<ListView>(Resource.Id.user_callList);
            // Each row reads as name, call type and local time. For example, a call created at
            // 14:05 UTC on a phone at UTC+2 shows 16:05.
            adapter = new TextListAdapter<VoiceCallLog>(Activity, viewModel.CallsList, call => call.DisplayName + ", " + call.CallType + ", " + call.CallCreatedTime.LocalDateTime);
            callsListView.Adapter = adapter;
            callsListView.ItemClick += CallsListView_ItemClick;
            callsListView.ItemLongClick += CallsListView_ItemLongClick;
            return view;
        }

        private void CallsListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The entry is looked up in the adapter's current items, which the property handler
            // keeps in step with CallsList.
            viewModel.SelectedVoiceCallLogCommand.Execute(adapter[e.Position]);
        }

        private void CallsListView_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // The entry is captured before the dialog opens, so OK deletes that entry even if the
            // list changes meanwhile.
            var call = adapter[e.Position];
            new Android.App.AlertDialog.Builder(Activity)
                .SetMessage(GetString(Resource.String.delete) + " " + call.DisplayName + "?")
                .SetPositiveButton(GetString(Resource.String.alert_ok), (senderAlert, args) => viewModel.DeleteCallLogCommand.Execute(new List<VoiceCallLog> { call }))
                .SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) => { })
                .Create()
                .Show();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Removing before adding leaves exactly one handler however often OnResume runs.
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

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CallsLogViewModel.CallsList))
            {
                // The change may be raised off the UI thread, so the swap of the adapter's items
                // is posted to it.
                Activity.RunOnUiThread(() => adapter.Items = viewModel.CallsList);
            }
        }
    }
}
