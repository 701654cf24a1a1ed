/*
 * Shows one note for creating or editing. The note has a title field, two body fields whose texts
 * are stored joined by a backtick, and one optional image from the gallery or the camera. OnCreate
 * reads the parent NotesViewModel passed through the navigation service. For an existing note it
 * either loads the note at once or waits until the correct pin is typed after the lock icon is
 * tapped. Text and image changes update the view model, the edit flags and the save menu item, and
 * SaveNote and SavePinNotes then build a NoteItem, copy any new image into the account's notes
 * folder and run the view model's save command. Dialog answers arrive through static events on
 * Util, and a CanProgress change on the view model closes the screen with a toast.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using GalaSoft.MvvmLight;
using Uri = Android.Net.Uri;
using System.IO;
using Android.Graphics;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V4.App;
using Manifest = Android.Manifest;
using Landatro.CSuite.SharedClient.Messages;
using System.Text;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Because orientation and screen-size changes are listed in ConfigurationChanges, rotating the
    /// device does not recreate the activity, so the edit flags, picked image path and loaded note
    /// in the fields below survive a rotation.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class NoteDetailedActivity : BaseActivity, ActionMode.ICallback, View.IOnTouchListener, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        /// <summary>
        /// Child view model for this screen; OnCreate links it to the parent NotesViewModel in both
        /// directions when one is passed in.
        /// </summary>
        NoteDetailedViewModel viewModel = new NoteDetailedViewModel();
        MessageDialog dialog = new MessageDialog();
        EditText noteName;
        EditText notes;
        EditText notesExt;
        /// <summary>
        /// The edit state is tracked in the fields below: _noteitem is the note being edited (null
        /// for a new note), filepath is the image already saved with it, and imgeFilePath is an
        /// image picked or captured in this session that has not yet been copied.
        /// </summary>
        int id;
        bool flag;
        bool menuflag;
        /// <summary>
        /// True once any field holds text or an image was added; together with isFromLocked it
        /// decides whether Back or Home first asks about saving.
        /// </summary>
        bool textEditFlag;
        /// <summary>
        /// Menu kept from OnCreateOptionsMenu so the text-changed handlers, the picker result and
        /// the action mode can show or hide the save item later.
        /// </summary>
        IMenu iMenu;
        ImageView ivGalleryInsert, ivCameraInsert, ivNotesImage;
        string filepath;
        string imgeFilePath;
        string camFileName;
        /// <summary>
        /// Camera target uri and file; they are written to the saved instance state so the camera
        /// result can still find the photo if the activity is recreated while the camera app is
        /// open.
        /// </summary>
        Uri camUri;
        Java.IO.File photoFile;
        ActionMode actionMode;
        StringBuilder notesappending;
        NoteItem _noteitem;
        ImageView iv_lockImage;
        /// <summary>
        /// Set when the lock icon is tapped, so Util_EditNoButtonClicked does not save the note
        /// with an empty pin if the unlock prompt is cancelled while that handler is also
        /// subscribed.
        /// </summary>
        bool isUnlockCancel;
        /// <summary>
        /// Set true right after LoadNotesData fills the fields. The text changes made while loading
        /// clear it, so setting it last keeps a plain view of a note from triggering the save
        /// prompt.
        /// </summary>
        bool isFromLocked;
        string tempPath;
        RelativeLayout mainLayout;
        Landatro.CSuite.SharedClient.AccountSettings settings;
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.view_new_note;
            }
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Marks the window secure so the system hides its content from screenshots, screen
            // recordings and the recent-apps preview.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.mytoolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowHomeEnabled(false);
            // The navigation parameter is an object array; only a NotesViewModel in the first slot
            // is used, and without it the screen acts as a new note.
            object[] data = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (data[0] is NotesViewModel)
            {
                viewModel.parentViewModel = data[0] as NotesViewModel;
                // The back-link lets the parent reach this child view model while the screen is
                // open.
                viewModel.parentViewModel.ChildNotesViewModel = viewModel;
            }
            mainLayout = FindViewById<RelativeLayout>(Resource.Id.notesMainLayout);
            noteName = FindViewById<EditText>(Resource.Id.txtName);
            notes = FindViewById<EditText>(Resource.Id.txtNotes);
            notesExt = FindViewById<EditText>(Resource.Id.txtNotesExt);
            ivGalleryInsert = FindViewById<ImageView>(Resource.Id.ivInsert);
            ivCameraInsert = FindViewById<ImageView>(Resource.Id.ivCameraInsert);
            ivNotesImage = FindViewById<ImageView>(Resource.Id.ivNotesImage);
            ScrollView sc = FindViewById<ScrollView>(Resource.Id.notesScroll);
            // Touches on the scroll view go to OnTouch, which moves the focus to the main notes
            // field.
            sc.SetOnTouchListener(this);
            iv_lockImage = FindViewById<ImageView>(Resource.Id.ivLock);
            settings = new Landatro.CSuite.SharedClient.AccountSettings(Landatro.CSuite.SharedClient.ActorSystemRefs.ActiveAccount);
            // Permission helpers show their dialogs and snackbars against this activity.
            AppPermissions.Activity = this;
            if (viewModel.parentViewModel != null)
            {
                // Edit mode needs both a selected note and an action type other than Add;
                // otherwise the title reads as a new note.
                if (viewModel.parentViewModel.SelectedNoteItem != null && viewModel.parentViewModel.noteActionType != NoteActionType.Add)
                {
                    _noteitem = viewModel.parentViewModel.SelectedNoteItem;
                    if (viewModel.parentViewModel.SelectedNoteItem != null && viewModel != null)
                    {
                        Window.SetSoftInputMode(SoftInput.StateHidden);
                        SupportActionBar.Title = "Edit Note";
                        // A pinned note is not loaded here: the fields stay empty and the lock
                        // icon is shown until the pin typed in its prompt matches.
                        if (!string.IsNullOrEmpty(viewModel.parentViewModel.SelectedNoteItem.Pin))
                        {
                            iv_lockImage.Visibility = ViewStates.Visible;
                            iv_lockImage.Click += (sender, e) =>
                            {
                                isUnlockCancel = true;
                                Util.ShowEditAlertBox(this, GetString(Resource.String.enter_pass), GetString(Resource.String.note_unlock), GetString(Resource.String.enter_pin), Android.Text.InputTypes.TextVariationPassword, "Ok", "Cancel", true, "", false,false);
                                // Util's events are static, so each handler is removed before it
                                // is added again; repeated taps then leave exactly one
                                // subscription instead of firing the handler several times.
                                Util.EditYesButtonClicked -= Util_EditYesLOadButtonClicked;
                                Util.EditYesButtonClicked += Util_EditYesLOadButtonClicked;
                                Util.EditNoButtonClicked -= HandleOnEditNoButtonClicked;
                                Util.EditNoButtonClicked += HandleOnEditNoButtonClicked;
                            };
                        }
                        else
                        {
                            // At this point the text-changed handlers are not yet attached, so
                            // loading an unpinned note does not mark it as edited.
                            LoadNotesData();
                        }
                    }
                    else
                    {
                        dialog.SendToast(GetString(Resource.String.note_does_nt_exist));
                    }
                }
                else
                {
                    SupportActionBar.Title = GetString(Resource.String.new_note);
                }
            }
            else
            {
                SupportActionBar.Title = GetString(Resource.String.new_note);
            }
            noteName.SetTextColor(Color.ParseColor("#3275E5"));
            noteName.TextChanged += NoteName_TextChanged;
            notes.TextChanged += Notes_TextChanged;
            notesExt.TextChanged += Notes_TextChanged;
            // Yes and No of the save prompt from ShowSaveNotesAlert end up here: Yes runs SaveNote
            // and No just finishes.
            Util.YesButtonClicked -= YesButtonClicked;
            Util.YesButtonClicked += YesButtonClicked;
            Util.NoButtonClicked -= Util_NoButtonClicked;
            Util.NoButtonClicked += Util_NoButtonClicked;
            ivGalleryInsert.Click += IvInsert_Click;
            ivCameraInsert.Click += IvCameraInsert_Click;
            ivNotesImage.Click += IvNotesImage_Click;
            ivNotesImage.LongClick += IvNotesImage_LongClick;
        }
        /// <summary>
        /// Keys are written only while a camera capture is set up; OnRestoreInstanceState reads
        /// each key only if it is present.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (camUri != null && photoFile != null)
            {
                outState.PutString("CameraImageUri", camUri.ToString());
                outState.PutString("FilePath", photoFile.AbsolutePath);
            }
        }
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            if (savedInstanceState.ContainsKey("CameraImageUri"))
            {
                camUri = Uri.Parse(savedInstanceState.GetString("CameraImageUri"));
            }
            if (savedInstanceState.ContainsKey("FilePath"))
            {
                photoFile = new Java.IO.File(savedInstanceState.GetString("FilePath"));
            }
        }
        /// <summary>
        /// Request code 0 is handled as the camera request and 2 as the gallery request; an empty
        /// result, for example from an interrupted request, is ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (grantResults.Length == 0) return;
            switch (requestCode)
            {
                case 0:
                    // If permission is granted, the capture starts right away.
                    if (grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        GetImageFromCamera();
                        break;
                    }
                    else if (grantResults[0] == Android.Content.PM.Permission.Denied)
                    {
                        // If Android will no longer show a rationale (the user chose not to be
                        // asked again), only a dialog pointing to the settings is left; otherwise
                        // the permission is requested again.
                        var shouldProvideRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!shouldProvideRationale)
                            AppPermissions.ShowPermissionInfoDialog("To capture photos and videos, allow essential access to your camera.Please open settings, go to permissions and allow the camera permission.", "Camera");
                        else
                            AppPermissions.CheckCameraPermission(mainLayout, "Camera", 0);
                    }
                    break;
                case 2:
                    // If storage permission is granted, the gallery picker opens right away.
                    if (grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        GetImageFromGallery();
                        break;
                    }
                    else if (grantResults[0] == Android.Content.PM.Permission.Denied)
                    {
                        // Same as the camera case: a dialog pointing to settings when no rationale
                        // can be shown, otherwise another request.
                        var shouldProvideRationale = ActivityCompat.ShouldShowRequestPermissionRationale(this, permissions[0]);
                        if (!shouldProvideRationale)
                            AppPermissions.ShowPermissionInfoDialog("Storage permissions are needed to save and access the existed files to share, allow essential access to your storage.Please open settings, go to permissions and allow the storage permission.", "Storage");
                        else
                            AppPermissions.CheckStoragePermission(mainLayout, "Storage", 0);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Handles a press on the scroll area. An empty notes field gets the focus, otherwise the
        /// cursor goes to the end of the existing text, and then the keyboard opens. Returning true
        /// consumes the down event, so the scroll view's own handling does not see it; every other
        /// action returns false.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                if (string.IsNullOrEmpty(notes.Text.Trim()))
                {
                    notes.RequestFocus();
                }
                else
                {
                    notes.SetSelection(notes.Text.Length);
                }
                Util.ShowSoftKeyboard(notes);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unlock handler: the typed text must equal the stored pin exactly before the lock icon is
        /// hidden and the note is loaded; a wrong pin only shows a toast and leaves the fields
        /// empty.
        /// </summary>
        private void Util_EditYesLOadButtonClicked(string result)
        {
            if (_noteitem != null)
            {
                if (result == _noteitem.Pin)
                {
                    iv_lockImage.Visibility = ViewStates.Gone;
                    LoadNotesData();
                }
                else
                {
                    dialog.SendToast(GetString(Resource.String.invalid_pass));
                }
            }
            // The keyboard is hidden after either answer so it does not stay open over the fields
            // after the prompt closes.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }
        private void HandleOnEditNoButtonClicked()
        {
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }
        /// <summary>
        /// Fills the fields from _noteitem and needs it to be non-null. Notes are stored as
        /// "main`extra", so "Buy milk`Call home" puts "Buy milk" into notes and "Call home" into
        /// notesExt; a value with no backtick fills only notes.
        /// </summary>
        private void LoadNotesData()
        {
            noteName.Text = _noteitem.Name;
            noteName.SetSelection(noteName.Text.Length);
            var notesVal = _noteitem.Notes.Split('`');
            notes.Text = notesVal[0];
            if (notesVal.Count() > 1)
            {
                notesExt.Text = notesVal[1];
            }
            viewModel.NotesTitle = _noteitem.Name;
            // The view model takes the stored values as they are, so saving without edits writes
            // back the same name and notes.
            viewModel.NotesContent = _noteitem.Notes;
            if (!string.IsNullOrEmpty(_noteitem.FilePath))
            {
                ivNotesImage.Visibility = ViewStates.Visible;
                // The stored path is remembered so a later save keeps the same image, and
                // IvInsert_Click and IvCameraInsert_Click can ask before replacing it.
                filepath = _noteitem.FilePath;
                // The image is decoded at reduced size (200 by 320 arguments) for the preview
                // rather than at full size.
                Bitmap bitmap = Util.GetScaledBitmapImage(_noteitem.FilePath, 200, 320);
                ivNotesImage.SetImageBitmap(bitmap);
            }
            isFromLocked = true;
        }
        /// <summary>
        /// Opens the gallery picker. When an image is already attached, a confirm dialog comes
        /// first and only Yes continues. Without read-storage permission the permission flow runs
        /// instead, and the picker opens from OnRequestPermissionsResult once access is granted.
        /// </summary>
        void IvInsert_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(filepath) || !string.IsNullOrEmpty(imgeFilePath))
            {
                Android.App.AlertDialog.Builder alertbuilder = new Android.App.AlertDialog.Builder(this);
                alertbuilder.SetMessage(GetString(Resource.String.existing_image));
                alertbuilder.SetPositiveButton("Yes", (senderAlert, args) => {
                    if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
                    {
                        AppPermissions.CheckStoragePermission(mainLayout, "Storage", 0);
                    }
                    else
                    {
                        GetImageFromGallery();
                    }
                });
                alertbuilder.SetNegativeButton("No", (senderAlert, args) => {
                    return;
                });
                Dialog diag = alertbuilder.Create();
                diag.Show();
            }
            else
            {
                if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
                {
                    AppPermissions.CheckStoragePermission(mainLayout, "Storage", 0);
                }
                else
                {
                    GetImageFromGallery();
                }
            }
        }
        /// <summary>
        /// Camera counterpart of IvInsert_Click: confirm replacing an existing image, then check
        /// the camera permission or start the capture. Any exception on the way ends in the
        /// issue_with_uri toast.
        /// </summary>
        void IvCameraInsert_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(filepath) || !string.IsNullOrEmpty(imgeFilePath))
                {
                    Android.App.AlertDialog.Builder alertbuilder = new Android.App.AlertDialog.Builder(this);
                    alertbuilder.SetMessage(GetString(Resource.String.existing_image));
                    alertbuilder.SetPositiveButton("Yes", (senderAlert, args) => {
                        if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) != Permission.Granted)
                        {
                            AppPermissions.CheckCameraPermission(mainLayout, "Camera", 0);
                        }
                        else
                        {
                            GetImageFromCamera();
                        }
                    });
                    alertbuilder.SetNegativeButton("No", (senderAlert, args) => {
                        return;
                    });
                    Dialog diag = alertbuilder.Create();
                    diag.Show();

                }
                else
                {
                    if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) != Permission.Granted)
                    {
                        AppPermissions.CheckCameraPermission(mainLayout, "Camera", 0);
                    }
                    else
                    {
                        GetImageFromCamera();
                    }
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, GetString(Resource.String.issue_with_uri), ToastLength.Short).Show();
            }
        }
        void IvNotesImage_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// A long press on the image toggles the contextual action mode: the first press starts it
        /// and darkens the image background, and a second press restores a transparent background
        /// and closes the mode.
        /// </summary>
        void IvNotesImage_LongClick(object sender, View.LongClickEventArgs e)
        {
            if (actionMode == null)
            {
                actionMode = StartActionMode(this);
                ivNotesImage.SetBackgroundColor(Color.ParseColor("#080F19"));
            }
            else
            {
                ivNotesImage.SetBackgroundColor(Color.Transparent);
                actionMode.Finish();
            }
        }
        /// <summary>
        /// The view model may raise PropertyChanged on any thread, so the handling runs through
        /// RunOnUiThread. On CanProgress, ProgressTo picks the toast for save, update or delete,
        /// and CanProgress is reset so the same progress is not handled twice.
        /// </summary>
        void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                var args = e.PropertyName;
                switch (args)
                {
                    case "CanProgress":
                        if (viewModel.CanProgress)
                        {
                            switch ((string)viewModel.ProgressTo)
                            {
                                case "SaveNoteItem":
                                    Finish();
                                    dialog.SendToast(GetString(Resource.String.note_added));
                                    break;
                                case "UpdateNoteItem":
                                    Finish();
                                    dialog.SendToast(GetString(Resource.String.note_saved));
                                    break;
                                case "DeleteNoteItem":
                                    Finish();
                                    dialog.SendToast(GetString(Resource.String.note_deleted));
                                    break;
                            }
                            viewModel.CanProgress = false;
                        }
                        Finish();
                        break;

                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Keeps the title in the view model and updates the edit flags. The save item is shown
        /// when either body field has text or an image path is set, so a title alone with no body
        /// or image leaves save hidden.
        /// </summary>
        private void NoteName_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            viewModel.NotesTitle = noteName.Text.Trim();
            // An existing image file counts as content here, so a note with only an image and a
            // title still counts as edited.
            if (notes.Text.Trim().Length > 0 || notesExt.Text.Trim().Length > 0 || noteName.Text.Trim().Length > 0 || (!string.IsNullOrEmpty(filepath) && File.Exists(filepath)))
            {
                isFromLocked = false;
                textEditFlag = true;
            }
            else
            {
                textEditFlag = false;
            }
            if (string.IsNullOrEmpty(notes.Text.Trim()) && string.IsNullOrEmpty(notesExt.Text.Trim()))
            {
                iMenu.FindItem(Resource.Id.action_save).SetVisible(false);
            }
            else
            {
                iMenu.FindItem(Resource.Id.action_save).SetVisible(true);
            }
            if (!string.IsNullOrEmpty(filepath))
            {
                iMenu.FindItem(Resource.Id.action_save).SetVisible(true);
            }
        }
        /// <summary>
        /// Joins both body fields with a backtick, the form LoadNotesData splits again: "Buy milk"
        /// and "Call" become "Buy milk`Call", and two empty fields give just "`".
        /// </summary>
        private void Notes_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            string note = notes.Text.Trim() + "`" + notesExt.Text.Trim();
            viewModel.NotesContent = note;
            // Unlike the title handler, only text is checked here; an image alone does not set the
            // edit flag in this path.
            if (notes.Text.Trim().Length > 0 || notesExt.Text.Trim().Length > 0 || noteName.Text.Trim().Length > 0)
            {
                isFromLocked = false;
                textEditFlag = true;
            }
            else
            {
                textEditFlag = false;
            }
            if (string.IsNullOrEmpty(notes.Text.Trim()) && string.IsNullOrEmpty(notesExt.Text.Trim()))
            {
                iMenu.FindItem(Resource.Id.action_save).SetVisible(false);
            }
            else
            {
                iMenu.FindItem(Resource.Id.action_save).SetVisible(true);
            }
            if (!string.IsNullOrEmpty(filepath))
            {
                iMenu.FindItem(Resource.Id.action_save).SetVisible(true);
            }
        }
        /// <summary>
        /// Builds the toolbar menu. Save and delete start hidden, cancel is hidden for pinned
        /// notes, and paste is shown only while Util.Clipboard holds text. When menuflag is set,
        /// delete is shown and save follows notesappending. The menu is kept in iMenu so later
        /// handlers can change it.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);
            MenuInflater.Inflate(Resource.Menu.notedetailed, menu);
            menu.FindItem(Resource.Id.action_delete).SetVisible(false);
            menu.FindItem(Resource.Id.action_save).SetVisible(false);
            if (_noteitem != null && !string.IsNullOrEmpty(_noteitem.Pin))
            {
                menu.FindItem(Resource.Id.action_cancel).SetVisible(false);
            }
            else
            {
                menu.FindItem(Resource.Id.action_cancel).SetVisible(true);
            }
            if (string.IsNullOrEmpty(Util.Clipboard))
            {
                menu.FindItem(Resource.Id.action_paste).SetVisible(false);
            }
            else
            {
                menu.FindItem(Resource.Id.action_paste).SetVisible(true);
            }
            if (menuflag)
            {
                if (notesappending != null)
                {
                    menu.FindItem(Resource.Id.action_save).SetVisible(true);
                }
                else
                {
                    menu.FindItem(Resource.Id.action_save).SetVisible(false);
                }
                menu.FindItem(Resource.Id.action_delete).SetVisible(true);
            }
            iMenu = menu;
            return true;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Home asks about saving only after a real edit; otherwise it goes back to
                    // DashbaordActivity, clearing the activities above it, and closes this one.
                    if (textEditFlag && !isFromLocked)
                    {
                        ShowSaveNotesAlert();
                    }
                    else
                    {
                        Intent intent = new Intent(this, typeof(DashbaordActivity));
                        intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                        StartActivity(intent);
                        Finish();
                    }
                    break;
                case Resource.Id.action_cancel:
                    CancelNote();
                    break;
                case Resource.Id.action_save:
                    SaveNote();
                    break;
                case Resource.Id.action_delete:
                    // The note's image file is deleted before the delete command runs, so the note
                    // and its image are removed together.
                    if (!string.IsNullOrEmpty(_noteitem.FilePath) && System.IO.File.Exists(_noteitem.FilePath))
                    {
                        System.IO.File.Delete(_noteitem.FilePath);
                    }
                    viewModel.DeleteNoteItemCommand.Execute(_noteitem);
                    Finish();
                    break;
                case Resource.Id.action_paste:
                    PasteText();
                    break;
            }
            return true;
        }
        /// <summary>
        /// Pastes Util.Clipboard at the cursor of the focused body field, or of notes when notesExt
        /// has no focus. With "abcdef", the cursor at 3 and clipboard "XY", the result is "abcXY
        /// def" with the cursor at 5. At the end of "abc" the clipboard is wrapped in spaces,
        /// giving "abc XY " with the cursor at 6, right after the pasted text.
        /// </summary>
        void PasteText()
        {
            if (notesExt.HasFocus)
            {
                int currentPosition = notesExt.SelectionStart;
                string content = notesExt.Text;
                int length = content.Length;
                string startContent = content.Substring(0, currentPosition);
                string endContent = content.Substring(currentPosition);
                if (!string.IsNullOrEmpty(endContent))
                {
                    notesExt.Text = startContent + Util.Clipboard + " " + endContent;
                    notesExt.SetSelection(startContent.Length + Util.Clipboard.Length);
                }
                else
                {
                    notesExt.Text = startContent + " " + Util.Clipboard + " " + endContent;
                    notesExt.SetSelection(startContent.Length + Util.Clipboard.Length + 1);
                }
            }
            else
            {
                int currentPosition = notes.SelectionStart;
                string content = notes.Text;
                int length = content.Length;
                string startContent = content.Substring(0, currentPosition);
                string endContent = content.Substring(currentPosition);
                if (!string.IsNullOrEmpty(endContent))
                {
                    notes.Text = startContent + Util.Clipboard + " " + endContent;
                    notes.SetSelection(startContent.Length + Util.Clipboard.Length);
                }
                else
                {
                    notes.Text = startContent + " " + Util.Clipboard + " " + endContent;
                    notes.SetSelection(startContent.Length + Util.Clipboard.Length + 1);
                }
            }
            // The clipboard is cleared after one paste, and the paste item is hidden to match.
            iMenu.FindItem(Resource.Id.action_paste).SetVisible(false);
            Util.Clipboard = string.Empty;
        }
        public void CancelNote()
        {
            Finish();
        }
        /// <summary>
        /// Pin prompt for a new note: OK saves with the typed text as pin, which may be empty.
        /// </summary>
        private void Util_EditYesButtonClicked(string result)
        {
            SavePinNotes(result);
        }
        /// <summary>
        /// Cancel on that prompt still saves, without a pin, unless the cancel came from the unlock
        /// prompt.
        /// </summary>
        private void Util_EditNoButtonClicked()
        {
            if (!isUnlockCancel)
            {
                SavePinNotes();
            }
        }
        /// <summary>
        /// A new note always goes through the optional pin prompt before saving, while an existing
        /// note keeps its current pin without asking; the actual save happens in SavePinNotes.
        /// </summary>
        public void SaveNote()
        {
            try
            {

                if (_noteitem == null)
                {
                    Util.ShowEditAlertBox(this, GetString(Resource.String.enter_pass), GetString(Resource.String.enter_pass_optional), GetString(Resource.String.enter_pin), Android.Text.InputTypes.TextVariationPassword, "Ok", "Cancel", true, "", false, false);
                    Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
                    Util.EditYesButtonClicked += Util_EditYesButtonClicked;
                    Util.EditNoButtonClicked -= Util_EditNoButtonClicked;
                    Util.EditNoButtonClicked += Util_EditNoButtonClicked;
                }
                else
                {
                    SavePinNotes(_noteitem.Pin);
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Builds a fresh NoteItem for the save command, reusing NoteId for an existing note and
        /// setting CreatedDate only for a new one. With no title, a name is taken from the content,
        /// and the attached image is copied, kept or deleted according to the path fields. Any
        /// exception ends in the ntexist toast.
        /// </summary>
        private void SavePinNotes(string pin = "")
        {
            try
            {
                NoteItem _note = new NoteItem();
                if (_noteitem != null)
                {
                    _note.NoteId = _noteitem.NoteId;
                }
                else
                {
                    _note.CreatedDate = DateTime.UtcNow;
                }
                // Name rules when the title is empty: long content or content containing "\r\n\n"
                // is cut at that sequence, or else at the backtick, where the first part is used
                // unless it is blank; short content uses its first line; empty content gives
                // "Image". For example "Shopping list for the week`" gives "Shopping list for the
                // week", and "`Call mom" gives "Call mom".
                if (string.IsNullOrEmpty(viewModel.NotesTitle))
                {
                    if (viewModel.NotesContent.Length > 16 || viewModel.NotesContent.Contains("\r\n\n"))
                    {
                        if (viewModel.NotesContent.Contains("\r\n\n"))
                        {
                            _note.Name = viewModel.NotesContent.Substring(0, viewModel.NotesContent.IndexOf("\r\n\n", StringComparison.Ordinal));
                        }
                        else if (viewModel.NotesContent.Contains("`"))
                        {
                            _note.Name = string.IsNullOrWhiteSpace(viewModel.NotesContent.Split('`')[0]) ? viewModel.NotesContent.Split('`')[1] : viewModel.NotesContent.Split('`')[0];
                        }
                        else
                        {
                            // Only content longer than 16 characters with neither "\r\n\n" nor a
                            // backtick reaches this branch; it is cut to 16 characters plus "...".
                            _note.Name = viewModel.NotesContent.Substring(0, 16) + "...";
                        }

                    }
                    else if (!string.IsNullOrEmpty(viewModel.NotesContent))
                    {
                        if (!string.IsNullOrEmpty(viewModel.NotesContent.Split('`')[0]))
                        {
                            if (viewModel.NotesContent.Split('`')[0].Contains("\n"))
                            {
                                // This splits the whole content, not just the part before the
                                // backtick, so the name is whatever comes before the first
                                // newline.
                                _note.Name = viewModel.NotesContent.Split('\n')[0];
                            }
                            else
                            {
                                _note.Name = viewModel.NotesContent.Split('`')[0];
                            }
                        }
                        else
                        {
                            string content = viewModel.NotesContent.Split('`')[1];
                            if (content.Contains("\n"))
                            {
                                _note.Name = content.Split('\n')[0];
                            }
                            else
                            {
                                _note.Name = content;
                            }
                        }
                    }
                    else
                    {
                        _note.Name = "Image";
                    }

                }
                else
                {
                    _note.Name = viewModel.NotesTitle;
                }
                _note.Notes = viewModel.NotesContent;
                _note.ModifiedDate = DateTime.UtcNow;
                // A new image that still exists is copied under an "IMG_SM" plus date name with
                // its own extension into the account's notes folder, and the old stored image is
                // deleted. The copy made here is what the note keeps.
                if (!string.IsNullOrEmpty(imgeFilePath))
                {
                    if (File.Exists(imgeFilePath))
                    {
                        var fileExt = System.IO.Path.GetExtension(imgeFilePath);
                        string fileName = string.Format("IMG_SM{0}{1}", Util.GetDateFileFormat, fileExt);
                        string destinationFilePath = System.IO.Path.Combine(settings.NotesBasePath, fileName);
                        File.Copy(imgeFilePath,destinationFilePath);
                        _note.FilePath = destinationFilePath;
                        if (!string.IsNullOrEmpty(filepath))
                        {
                            File.Delete(filepath);
                        }
                    }
                    else
                    {
                        // A missing path means the new image was removed (its path ends in
                        // "@delete"); the captured camera file is deleted only when the part
                        // before "@" is that photo, and the note is saved without an image.
                        if (photoFile != null && imgeFilePath.Split('@')[0] == photoFile.AbsolutePath)
                        {
                            File.Delete(imgeFilePath.Split('@')[0]);
                        }
                        _note.FilePath = string.Empty;
                    }
                }
                else if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                {
                    _note.FilePath = filepath;
                }
                else if (!string.IsNullOrEmpty(filepath) && filepath.Contains("@delete"))
                {
                    File.Delete(filepath.Split('@')[0]);
                    _note.FilePath = string.Empty;
                }
                _note.Pin = pin;
                viewModel.SaveNoteItemCommand.Execute(_note);
            }
            catch (Exception ex)
            {
                dialog.SendToast(GetString(Resource.String.ntexist));
            }
        }
        /// <summary>
        /// Back behaves like Home: after a real edit the save prompt replaces the normal back
        /// navigation.
        /// </summary>
        public override void OnBackPressed()
        {
            if (textEditFlag && !isFromLocked)
            {
                ShowSaveNotesAlert();
                return;
            }
            base.OnBackPressed();
        }
        /// <summary>
        /// An existing note with no text left and no image is deleted at once and the dashboard
        /// opened, with no question asked. In every other case the discard prompt is shown; its
        /// answers come back through the handlers subscribed in OnCreate.
        /// </summary>
        public void ShowSaveNotesAlert()
        {
            string s = string.Empty;
            if (notes.Text.Trim().Length == 0 && notesExt.Text.Trim().Length == 0 && noteName.Text.Trim().Length == 0 && _noteitem != null && string.IsNullOrEmpty(_noteitem.FilePath))
            {
                viewModel.DeleteNoteItemCommand.Execute(_noteitem);
                Intent intent = new Intent(this, typeof(DashbaordActivity));
                intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
                dialog.SendToast(GetString(Resource.String.note_discard));
                return;
            }
            else
            {
                s = GetString(Resource.String.discard_caption);
            }
            Util.DisplayAlertDialog(this, s, false, "", "");
        }
        /// <summary>
        /// Request code 0 marks a gallery result in OnActivityResult.
        /// </summary>
        void GetImageFromGallery()
        {
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.PutExtra("android.intent.extra.ALLOW_MULTIPLE", true);
            intent.SetAction(Intent.ActionGetContent);
            StartActivityForResult(intent, 0);
        }
        /// <summary>
        /// The photo is written to a file named "IMG_SM" plus the date format, exposed through a
        /// FileProvider whose authority is the package name, so the app's provider must be declared
        /// with that authority. Request code 1 marks the camera result; if no file can be created,
        /// a try-again toast is shown and nothing starts.
        /// </summary>
        void GetImageFromCamera()
        {
            Intent Intent = new Intent(MediaStore.ActionImageCapture);
            camFileName = string.Format("IMG_SM{0}", Util.GetDateFileFormat);
            photoFile = Util.GetPhotoFileUri(camFileName);
            if (photoFile != null)
            {
                camUri = FileProvider.GetUriForFile(ApplicationContext, ApplicationContext.PackageName, photoFile);
                Intent.PutExtra(MediaStore.ExtraOutput, camUri);
                Intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                StartActivityForResult(Intent, 1);
            }
            else
                Android.Widget.Toast.MakeText(this, GetString(Resource.String.try_again), ToastLength.Short).Show();
        }
        /// <summary>
        /// This method will be called after an image is selected or a photo is taken, it will
        /// remember the image path and show the image in the note
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A result code of 0 is Result.Canceled, so backing out of the picker or camera
            // changes nothing.
            if (resultCode == 0)
            {
                return;
            }
            // Gallery result: -1 is Result.Ok. The uri path is used directly when it is a real
            // file; otherwise Util.GetRealPath resolves it, and an empty result means the image is
            // reported as not supported.
            if (requestCode == 0 && (int)resultCode == -1 && data != null && data.Data != null)
            {
                tempPath = data.Data.Path;

                bool isTmpPathExists = File.Exists(tempPath);
                if (!isTmpPathExists)
                {
                    tempPath = Util.GetRealPath(this, data.Data);
                }
                if (!string.IsNullOrEmpty(tempPath))
                {
                    try
                    {
                        // Util.FileSizeCal returning true leads to the max_size toast, and the
                        // image is not attached.
                        bool checkFileSize = Util.FileSizeCal(tempPath);
                        if (!checkFileSize)
                        {
                            imgeFilePath = tempPath;
                            Bitmap resizedBitmap = Util.GetScaledBitmapImage(tempPath, 200, 320);
                            if (resizedBitmap != null)
                            {
                                ivNotesImage.Visibility = ViewStates.Visible;
                                ivNotesImage.SetImageBitmap(resizedBitmap);
                                textEditFlag = true;
                                isFromLocked = false;
                                // Adding an image counts as an edit and shows save; focus moves to
                                // the extra notes field with the keyboard open.
                                iMenu.FindItem(Resource.Id.action_save).SetVisible(true);
                                notesExt.RequestFocus();
                                Util.ShowSoftKeyboard(notesExt);
                            }
                        }
                        else
                        {
                            Toast.MakeText(this, GetString(Resource.String.max_size), ToastLength.Short).Show();
                        }
                    }
                    catch (System.IO.FileNotFoundException fnfe)
                    {
                        Android.Widget.Toast.MakeText(this, GetString(Resource.String.fnfe), ToastLength.Short).Show();
                    }
                    catch (Exception ex)
                    {

                    }
                }
                else
                {
                    Android.Widget.Toast.MakeText(this, GetString(Resource.String.imgnotsupported), ToastLength.Short).Show();
                    return;
                }
            }
            else if (requestCode == 1 && (int)resultCode == -1 && photoFile != null)
            {
                try
                {

                    bool checkFileSize = Util.FileSizeCal(photoFile.AbsolutePath);
                    if (!checkFileSize)
                    {
                        imgeFilePath = photoFile.AbsolutePath;
                        Bitmap displayBitmap = Util.GetScaledBitmapImage(photoFile.AbsolutePath, 200, 320);
                        displayBitmap = Util.SetCameraImageOrientation(displayBitmap, photoFile.AbsolutePath);
                        ivNotesImage.Visibility = ViewStates.Visible;
                        ivNotesImage.SetImageBitmap(displayBitmap);
                        notesExt.RequestFocus();
                        Util.ShowSoftKeyboard(notesExt);
                        textEditFlag = true;
                        isFromLocked = false;
                        iMenu.FindItem(Resource.Id.action_save).SetVisible(true);
                    }
                    else
                    {
                        Toast.MakeText(this, GetString(Resource.String.max_size), ToastLength.Short).Show();
                    }
                }
                catch (System.IO.FileNotFoundException fnfe)
                {
                    Android.Widget.Toast.MakeText(this, GetString(Resource.String.fnfe), ToastLength.Short).Show();
                }
                catch (Exception ex)
                {
                    Android.Widget.Toast.MakeText(this, GetString(Resource.String.fnfe), ToastLength.Short).Show();
                }
            }
            else
            {
                Android.Widget.Toast.MakeText(this, GetString(Resource.String.imgnotsupported), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// The view model is told the screen is visible, and PropertyChanged is removed and added
        /// again so repeated resumes keep a single subscription.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (viewModel != null)
            {
                viewModel.OnAppearing();
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.PropertyChanged += ViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Any open contextual mode is closed when the screen is no longer visible.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            if (actionMode != null)
                actionMode.Finish();
            if (viewModel != null)
            {
                viewModel.OnDisappearing();
            }
        }
        /// <summary>
        /// The static Util events are detached here; otherwise Util would keep calling into, and
        /// holding on to, a destroyed activity.
        /// </summary>
        protected override void OnDestroy()
        {
            if (viewModel != null)
            {
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
            }
            _noteitem = null;
            base.OnDestroy();
            Util.YesButtonClicked -= YesButtonClicked;
            Util.NoButtonClicked -= Util_NoButtonClicked;
            Util.EditYesButtonClicked -= Util_EditYesButtonClicked;
            Util.EditNoButtonClicked -= Util_EditNoButtonClicked;
            if (actionMode != null)
            {
                actionMode.Finish();
                actionMode = null;
            }
        }
        private void Util_NoButtonClicked()
        {
            Finish();
        }
        private void YesButtonClicked()
        {
            try
            {
                SaveNote();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught at deleting broadcast", ex.Message);
            }
        }
        private void NoButtonClicked()
        {
            Intent intent = new Intent(this, typeof(DashbaordActivity));
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            StartActivity(intent);
            Finish();
        }
        #region CONTEXTUAL ACTIONBAR HOLDER
        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            var itemId = item.ItemId;
            if (itemId == Resource.Id.action_cross)
            {
                ivNotesImage.SetImageDrawable(null);
                if (_noteitem != null)
                {
                    if (notes.Text.Length == 0 && notesExt.Text.Length == 0)
                    {
                        if (!string.IsNullOrEmpty(_noteitem.FilePath) && File.Exists(_noteitem.FilePath))
                        {
                            File.Delete(_noteitem.FilePath);
                        }
                        if (!string.IsNullOrEmpty(_noteitem.NoteId))
                        {
                            List<string> notesList = new List<string>();
                            notesList.Add(_noteitem.NoteId);
                            viewModel.DeleteNoteItemCommand.Execute(notesList);
                            Finish();
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(imgeFilePath))
                        {
                            imgeFilePath += "@delete";
                        }
                        else
                        {
                            filepath += "@delete";
                        }
                        ivNotesImage.Visibility = ViewStates.Gone;
                        isFromLocked = false;
                        iMenu.FindItem(Resource.Id.action_save).SetVisible(true);
                        textEditFlag = true;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                        File.Delete(filepath);
                    iMenu.FindItem(Resource.Id.action_save).SetVisible(false);
                    Finish();
                    return true;
                }
                mode.Finish();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the remove-image item is shown in the contextual menu; the contact and email items
        /// of the shared menu stay hidden.
        /// </summary>
        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            mode.MenuInflater.Inflate(Resource.Menu.photoselectedmenu, menu);
            menu.FindItem(Resource.Id.action_cross).SetVisible(true);
            menu.FindItem(Resource.Id.action_contact).SetVisible(false);
            menu.FindItem(Resource.Id.action_email).SetVisible(false);
            return true;
        }

        /// <summary>
        /// Cleared here so the next long press on the image starts a new action mode.
        /// </summary>
        public void OnDestroyActionMode(ActionMode mode)
        {
            actionMode = null;
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            return true;
        }
        #endregion
    }
}
