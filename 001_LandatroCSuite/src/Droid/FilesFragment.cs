/*
 * Lists the contents of the folder in SharedUtils.CurrentFolderLocation, a location shared by this
 * fragment, the view model and the dashboard. Taps and Back change that location and then ask the
 * view model to reload it. New Folder and Upload read the location when they run, so they act on
 * the folder shown last. The dashboard's menu reaches the fragment through Util events, hooked in
 * OnResume and unhooked in OnPause so that only the visible tab answers them. The view model
 * reports new contents and errors through PropertyChanged, which is moved onto the UI thread.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The dashboard's FILES tab: the files and folders of SharedUtils.CurrentFolderLocation. A
    /// tap opens a folder, or the tracking of a shared file; a long press offers to delete. The
    /// dashboard's "New Folder" and "Upload" act on the open folder, and Back moves up one folder.
    /// </summary>
    public class FilesFragment : BaseFragment
    {
        /// <summary>
        /// Request code that ties OnActivityResult to the file picker started by
        /// Util_RMUploadClicked.
        /// </summary>
        const int pickFileId = 1;
        FilesViewModel viewModel = new FilesViewModel();
        TextListAdapter<FileItem> adapter;
        ListView filesListView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_files_list_view, container, false);
            filesListView = view.FindViewById<ListView>(Resource.Id.files_list_view);
            // Folders get a trailing slash, so a folder "docs" shows as "docs/" while a file named
            // "docs" shows without one.
            adapter = new TextListAdapter<FileItem>(Activity, viewModel.FilesCollection, file => file.IsDirectory ? file.Name + "/" : file.Name);
            filesListView.Adapter = adapter;
            filesListView.ItemClick += FilesListView_ItemClick;
            filesListView.ItemLongClick += FilesListView_ItemLongClick;
            return view;
        }

        /// <summary>
        /// The dashboard fits its menu to the kind of folder opened (chat folders take no new
        /// folders or uploads).
        /// </summary>
        private void FilesListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var file = adapter[e.Position];
            if (file.IsDirectory)
            {
                // The new location is the item's parent joined with its path, and it is loaded
                // straight away. A file with neither a folder flag nor a track id does nothing on
                // tap.
                SharedUtils.CurrentFolderLocation = Path.Combine(file.Parent, file.FilePath);
                viewModel.SelectFileCommand.Execute(SharedUtils.CurrentFolderLocation);
                Util.RMFileTabFolderClick(file.Type);
            }
            else if (!string.IsNullOrEmpty(file.FileTrackId))
            {
                viewModel.FileTrackCommand.Execute(file.FileTrackId);
            }
        }

        private void FilesListView_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var file = adapter[e.Position];
            // The item is captured now, so the confirmed delete acts on the row that was pressed
            // even if the list changes meanwhile.
            new Android.App.AlertDialog.Builder(Activity)
                .SetMessage(GetString(Resource.String.delete) + " " + file.Name + "?")
                .SetPositiveButton(GetString(Resource.String.alert_ok), (senderAlert, args) => viewModel.DeleteFileCommand.Execute(new List<FileItem> { file }))
                .SetNegativeButton(GetString(Resource.String.alert_cancel), (senderAlert, args) => { })
                .Create()
                .Show();
        }

        /// <summary>
        /// Moves up one folder. From the account's root folder the location becomes empty, which
        /// tells the dashboard to leave.
        /// </summary>
        public void OnBackPressed()
        {
            var location = SharedUtils.CurrentFolderLocation;
            // Both an empty location and "/" followed by the active account count as the top.
            if (string.IsNullOrEmpty(location) || location == "/" + ActorSystemRefs.ActiveAccount)
            {
                SharedUtils.CurrentFolderLocation = string.Empty;
                return;
            }
            // Drops the last segment: "/acc/docs/reports" becomes "/acc/docs", then "/acc", and
            // the next Back clears the location.
            SharedUtils.CurrentFolderLocation = location.Substring(0, location.LastIndexOf('/'));
            viewModel.SelectFileCommand.Execute(SharedUtils.CurrentFolderLocation);
        }

        private void Util_RMNewFolderClicked()
        {
            // Removing before adding keeps one handler even when the dialog is opened twice before
            // it is answered.
            Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
            Util.EditYesButtonClicked += Util_EditYesButtonClicked;
            Util.ShowEditAlertBox(Activity, "New Folder", "", "Folder name", Android.Text.InputTypes.ClassText, "Ok", "Cancel", true, "", false, true);
        }

        private void Util_EditYesButtonClicked(string folderName)
        {
            // The handler unhooks itself before acting. A later answer on the same event is then
            // not taken as a folder name unless the dialog is opened from here again.
            Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
            if (!string.IsNullOrEmpty(folderName))
            {
                // The view model gets the parent location first and the new name second, in one
                // list.
                viewModel.CreateFolderCommand.Execute(new List<string> { SharedUtils.CurrentFolderLocation, folderName });
            }
        }

        private void Util_RMUploadClicked()
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType("*/*");
            StartActivityForResult(intent, pickFileId);
        }

        /// <summary>
        /// The picked file is copied into the open folder and uploaded to the cloud storage.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == pickFileId && resultCode == (int)Result.Ok && data?.Data != null)
            {
                var filePath = Util.GetRealPath(Activity, data.Data);
                if (!string.IsNullOrEmpty(filePath))
                {
                    // The leading slash is trimmed, so "/acc/docs" is passed as "acc/docs",
                    // followed by the picked file's real path.
                    viewModel.UploadFileCommand.Execute(new List<string> { SharedUtils.CurrentFolderLocation.TrimStart('/'), filePath });
                }
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Removing before adding keeps exactly one subscription, however many times the
            // fragment resumes.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            Util.RMNewFolderClicked -= Util_RMNewFolderClicked;
            Util.RMNewFolderClicked += Util_RMNewFolderClicked;
            Util.RMUploadClicked -= Util_RMUploadClicked;
            Util.RMUploadClicked += Util_RMUploadClicked;
            viewModel.OnAppearing();
        }

        public override void OnPause()
        {
            base.OnPause();
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            Util.RMNewFolderClicked -= Util_RMNewFolderClicked;
            Util.RMUploadClicked -= Util_RMUploadClicked;
            viewModel.OnDisappearing();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property changes may be raised on any thread, but the adapter and the toast must be
            // touched on the UI thread.
            Activity.RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(FilesViewModel.FilesCollection):
                        // Reassigning the adapter's items picks up a collection the view model has
                        // replaced.
                        adapter.Items = viewModel.FilesCollection;
                        break;
                    case FilesViewModel.DisplayErrorMessage:
                        Toast.MakeText(Activity, viewModel.ErrorMessage, ToastLength.Short).Show();
                        break;
                }
            });
        }
    }
}
