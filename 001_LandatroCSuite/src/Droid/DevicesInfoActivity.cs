/*
 * Lists the account's devices and lets the user delete them, either one at a time through a
 * confirmation dialog or several at once through a contextual action mode. Any navigation
 * parameters enable long-press multi-select. A first parameter of "DevicesLimitReached" also loads
 * the devices to delete and blocks leaving with Up or Back. Both delete paths fill the view
 * model's SelectedDeviceInfoList and open the shared Util dialog, whose YesButtonClicked event
 * runs DeleteDeviceCommand. View model property changes drive a busy indicator and result toasts
 * on the UI thread.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace Landatro.CSuite.Droid
{
    [Activity(Label = "@string/strdevices", Theme = "@style/DashboardLandatroTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize , ScreenOrientation = ScreenOrientation.Portrait)]
    public class DevicesInfoActivity : BaseActivity, Android.Views.ActionMode.ICallback
    {
        #region Declaration
        private DevicesInfoAdapter _adapter;
        private RecyclerView recyclerView;
        DevicesInfoViewModel viewModel;
        /// <summary>
        /// Shows the toasts for load errors and delete results.
        /// </summary>
        private MessageDialog mesageDialog = new MessageDialog();
        List<DeviceInfo> selectedItemsList;
        /// <summary>
        /// Non-null only while multi-select is active; ItemClick uses it to choose between the
        /// single-delete dialog and toggling a selection.
        /// </summary>
        private ActionMode actionMode;
        /// <summary>
        /// Empty unless a first navigation parameter is passed. The value "DevicesLimitReached"
        /// blocks Up and Back and changes how the delete is authorised.
        /// </summary>
        private string viewFrom = string.Empty;
        RelativeLayout mainLayout;
        /// <summary>
        /// Created once and then added to or removed from mainLayout as IsBusy changes.
        /// </summary>
        private Com.Syncfusion.Sfbusyindicator.SfBusyIndicator busyIndicator;
        Landatro.CSuite.SharedClient.AccountSettings accountSettings;
        /// <summary>
        /// Set just before a delete from the device-limit screen so the next busy indicator reads
        /// as deleting rather than loading; it is reset after one use.
        /// </summary>
        bool isDeleteClicked;

        #endregion

        #region Properties
        protected override int LayoutResource => Resource.Layout.devicesinfo;
        #endregion

        #region Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            mainLayout = FindViewById<RelativeLayout>(Resource.Id.Mainlayout);

            recyclerView = FindViewById<RecyclerView>(Resource.Id.devicesRecyclerView);

            // Supplies this device's id, which the click handlers exclude from selection and
            // deletion.
            accountSettings = new Landatro.CSuite.SharedClient.AccountSettings(Landatro.CSuite.SharedClient.ActorSystemRefs.ActiveAccount);

            viewModel = new DevicesInfoViewModel();
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            busyIndicator = new Com.Syncfusion.Sfbusyindicator.SfBusyIndicator(this);
            busyIndicator.IsBusy = false;

            object[] parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);

            // Only a null parameter set runs LoadStateDataCommand; a parameter other than
            // "DevicesLimitReached" runs neither command here.
            if (parameters != null)
            {
                viewFrom = parameters[0] as string;
                if (viewFrom.Equals("DevicesLimitReached"))
                {
                    viewModel.GetDevicesToDeleteCommand.Execute(null);
                }
            }
            else
            {
                viewModel.LoadStateDataCommand.Execute(null);
            }

            var layoutManager = new LinearLayoutManager(this);
            recyclerView.SetLayoutManager(layoutManager);

            _adapter = new DevicesInfoAdapter(this, viewModel);
            recyclerView.HasFixedSize = true;

            recyclerView.SetItemViewCacheSize(20);
            recyclerView.DrawingCacheEnabled = true;
            recyclerView.DrawingCacheQuality = Android.Views.DrawingCacheQuality.High;
            recyclerView.SetAdapter(_adapter);
            _adapter.NotifyDataSetChanged();

            _adapter.ItemClick -= ItemClick;
            _adapter.ItemClick += ItemClick;

            // Long-press selection, and with it the action mode, is only available when the screen
            // was opened with navigation parameters.
            if (parameters != null)
            {
                _adapter.ItemLongClick += ItemLongClick;
            }

            Util.YesButtonClicked -= YesButtonClicked;
            Util.YesButtonClicked += YesButtonClicked;

            selectedItemsList = new List<DeviceInfo>();
        }


        /// <summary>
        /// Item click event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ItemClick(object sender, int e)
        {
            // An empty list ignores the tap, and the current device (matching
            // accountSettings.DeviceId) is never selectable or deletable.
            if (viewModel.DevicesList.Count > 0)
            {
                if (viewModel.DevicesList[e].DeviceId != accountSettings.DeviceId)
                {
                    selectedItemsList.Add(viewModel.DevicesList[e]);
                    // With no action mode running, a tap asks to delete only that device: the
                    // selection list is replaced with it and the dialog names it, for example
                    // "<message> Tablet?".
                    if (actionMode == null)
                    {
                        if (viewModel.DevicesList[e] != null)
                        {
                            string message = this.Resources.GetString(Resource.String.message_deletedevice);
                            viewModel.SelectedDeviceInfoList.Clear();
                            viewModel.SelectedDeviceInfoList.Add(viewModel.DevicesList[e]);
                            Util.DisplayAlertDialog(this, message + " " + viewModel.DevicesList[e].DeviceName + "?", false, "", "");
                        }
                    }
                    else
                    {
                        // While multi-select is active, a tap toggles the item instead.
                        OnListItemSelect(e);
                    }
                }
            }
        }


        /// <summary>
        /// Item long press event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ItemLongClick(object sender, int e)
        {
            if (viewModel.DevicesList[e].DeviceId != accountSettings.DeviceId)
            {
                OnListItemSelect(e);
            }
        }

        private void OnListItemSelect(int position)
        {
            // Starts the action mode on the first selected item and finishes it when the count
            // drops to zero. The title shows the count, so selecting two devices shows "2".
            _adapter.ToggleSelection(position);
            var hasCheckedItems = _adapter.GetSelectedCount() > 0;

            if (hasCheckedItems && actionMode == null)
            {
                actionMode = StartActionMode(this);
            }
            else if (!hasCheckedItems && actionMode != null)
            {
                actionMode.Finish();
            }

            if (actionMode != null)
            {
                actionMode.Title = _adapter.GetSelectedCount().ToString();
            }
        }

        /// <summary>
        /// Mnethod to handle the menu item click action
        /// </summary>
        /// <param name="item">Menu item.</param>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var itemId = item.ItemId;

            if (itemId == Android.Resource.Id.Home)
            {
                // On the device-limit screen Up is consumed without closing, so it cannot leave
                // the screen.
                if (!viewFrom.Equals("DevicesLimitReached"))
                {
                    Finish();
                }
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            var itemId = item.ItemId;
            if (itemId == Resource.Id.action_delete_device)
            {
                // GetSelectedIds maps list positions to flags; only entries with a true value are
                // copied, read from last to first.
                var selected = _adapter.GetSelectedIds();
                viewModel.SelectedDeviceInfoList.Clear();
                for (var i = (selected.Size() - 1); i >= 0; i--)
                {
                    if (selected.ValueAt(i))
                    {
                        DeviceInfo selectedItem = viewModel.DevicesList[selected.KeyAt(i)];
                        viewModel.SelectedDeviceInfoList.Add(selectedItem);
                    }
                }

                var message = this.Resources.GetString(Resource.String.message_deleteAllDevices);
                Util.DisplayAlertDialog(this, message, false, "", "");

                // Finishing the mode clears the adapter's selection through OnDestroyActionMode,
                // but SelectedDeviceInfoList keeps the chosen devices for YesButtonClicked.
                mode.Finish();
                return true;
            }
            return false;
        }


        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            mode.MenuInflater.Inflate(Resource.Menu.menu_singleoptions, menu);
            // The shared menu also has an edit action, which is hidden because only delete applies
            // here.
            menu.FindItem(Resource.Id.action_edit).SetVisible(false);
            return true;
        }

        public void OnDestroyActionMode(ActionMode mode)
        {
            RemoveSelection();
        }

        private void RemoveSelection()
        {
            _adapter.RemoveSelection();
            // Clearing actionMode lets the next tap show the single-delete dialog again and the
            // next long press start a new mode.
            actionMode = null;
            if (this != null)
            {
                RunOnUiThread(() => {
                    _adapter.NotifyDataSetChanged();
                });
            }
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            // The menu never changes between calls, so this returns true without using the
            // selection.
            var selected = _adapter.GetSelectedIds();
            return true;
        }

        /// <summary>
        /// View model property changed event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this != null)
            {
                // IsBusy is read now, before the work is posted, so the UI step uses the value at
                // the time of the change.
                bool isBusy = viewModel.IsBusy;
                RunOnUiThread(() =>
                {
                    switch (e.PropertyName)
                    {
                        case "IsBusy":
                            if (isBusy)
                            {
                                busyIndicator.SetBackgroundColor(Resources.GetColor(Resource.Color.busyindicator_background));
                                busyIndicator.TextColor = Resources.GetColor(Resource.Color.busyindicator);
                                busyIndicator.AnimationType = Com.Syncfusion.Sfbusyindicator.Enums.AnimationTypes.Battery;
                                busyIndicator.ViewBoxWidth = 40;
                                busyIndicator.ViewBoxHeight = 40;
                                busyIndicator.TextSize = 18;
                                busyIndicator.IsBusy = true;
                                // The deleting title is used once and the flag is reset, so later
                                // loads show the loading title.
                                if (isDeleteClicked)
                                {
                                    busyIndicator.Title = this.GetString(Resource.String.deletingMessage);
                                    isDeleteClicked = false;
                                }
                                else {
                                    busyIndicator.Title = this.GetString(Resource.String.loading);
                                }
                                // Added for each busy period and removed when it ends.
                                mainLayout.AddView(busyIndicator);
                            }
                            else
                            {
                                busyIndicator.IsBusy = false;
                                mainLayout.RemoveView(busyIndicator);
                            }
                            break;
                        case "GetDevicesException":
                            mesageDialog.SendToast(viewModel.GetDevicesException);
                            break;

                        case "DeleteDeviceStatus":
                            var Message = string.Empty;
                            if (viewModel.DeleteDeviceStatus)
                            {
                                Message = this.Resources.GetString(Resource.String.devicedeletesuccess);
                            }
                            else
                            {
                                Message = this.Resources.GetString(Resource.String.devicedeletefailure);
                            }

                            mesageDialog.SendToast(Message);
                            break;

                        // Any other property change also hides the busy indicator.
                        default:
                            if (busyIndicator != null)
                            {
                                busyIndicator.IsBusy = false;
                                mainLayout.RemoveView(busyIndicator);
                            }
                            break;
                    }
                });
            }

        }

        /// <summary>
        /// Called when yes button is clicked.
        /// Deletes the selected device.
        /// </summary>
        private void YesButtonClicked()
        {

            // Runs only when a selection exists, so a confirmation with nothing selected does
            // nothing.
            if (viewModel.SelectedDeviceInfoList != null && viewModel.SelectedDeviceInfoList.Count > 0)
            {
                // From the device-limit screen the delete runs with IsAutherized false and marks
                // the busy title as deleting; otherwise IsAutherized is true.
                if (viewFrom.Equals("DevicesLimitReached"))
                {
                    isDeleteClicked = true;
                    viewModel.IsAutherized = false;
                }
                else
                {
                    viewModel.IsAutherized = true;
                }
                viewModel.DeleteDeviceCommand.Execute(null);
                // The selection is cleared and the action mode forgotten right after the command
                // is started.
                RemoveSelection();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnAppearing and OnDisappearing bracket the visible period; OnDisappearing is also
            // called again in OnDestroy.
            if (viewModel != null)
            {
                viewModel.OnAppearing();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (viewModel != null)
            {
                viewModel.OnDisappearing();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Dropping the shared event and the view model handler stops a destroyed activity from
            // receiving dialog confirmations or UI updates.
            Util.YesButtonClicked -= YesButtonClicked;
            if (viewModel != null)
            {
                viewModel.OnDisappearing();
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
            }
        }

        public override void OnBackPressed()
        {
            // Back is ignored on the device-limit screen, matching the Up handling.
            if (!viewFrom.Equals("DevicesLimitReached"))
            {
                base.OnBackPressed();
            }
        }
        #endregion

    }
}
