using System.ComponentModel;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Who opened and closed a shared file, and for how long. Opened with [file track id].
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class FileTrackActivity : BaseActivity
    {
        FileTrackViewModel viewModel;
        TextListAdapter<FileTrack> adapter;
        ListView membersListView;

        protected override int LayoutResource => Resource.Layout.activity_file_track_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            // The view model asks its actor to load at once; the actor runs on this (UI) thread
            // after OnCreate, so the id set here is the one it loads.
            viewModel = new FileTrackViewModel();
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                viewModel.FileTrackId = parameters[0] as string;
            }
            membersListView = FindViewById<ListView>(Resource.Id.FileTrackMembersList);
            adapter = new TextListAdapter<FileTrack>(this, viewModel.FileTrackList, track => track.ReceiverName + ", " + track.Type + ", " + track.UpdatedDate.LocalDateTime + (string.IsNullOrEmpty(track.Duration) ? "" : ", " + track.Duration));
            membersListView.Adapter = adapter;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FileTrackViewModel.FileTrackList))
            {
                RunOnUiThread(() => adapter.Items = viewModel.FileTrackList);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            viewModel.OnAppearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            viewModel.OnDisappearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }
    }
}
