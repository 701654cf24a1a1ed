/*
 * Backs the device-management screen by holding the bound device collections and status flags. It
 * turns each user command into a message for a DevicesInfoViewActor, which is created with this
 * view model and runs on a synchronized dispatcher. The commands that fetch or delete devices
 * raise IsBusy before telling the actor, and nothing in this class lowers it again. While the page
 * is visible the actor is registered with the account manager for device updates. It is
 * unregistered when the page disappears, so OnAppearing and OnDisappearing must stay paired.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class DevicesInfoViewModel : BaseViewModel
    {
        private bool isautherized;
        public bool IsAutherized
        {
            get => isautherized;
            set => Set(() => IsAutherized, ref isautherized, value);
        }
        public const string OnDeleteDeviceStatus = "DeleteDeviceStatus";
        private bool deleteDeviceStatus;
        public bool DeleteDeviceStatus
        {
            get => deleteDeviceStatus;
            // Assigns and notifies directly rather than through Set. MvvmLight's Set skips
            // notification when the value is unchanged, but this setter sends a notification under
            // the OnDeleteDeviceStatus name on every assignment, even if the same value is written
            // twice in a row.
            set
            {
                deleteDeviceStatus = value;
                RaisePropertyChanged(OnDeleteDeviceStatus);
            }
        }

        private ObservableCollection<DeviceInfo> deviceLimitReachedList;
        public ObservableCollection<DeviceInfo> DeviceLimitReachedList
        {
            get => deviceLimitReachedList;
            set { Set(() => DeviceLimitReachedList, ref deviceLimitReachedList, value); }
        }
        private ObservableCollection<DeviceInfo> devicesList;
        public ObservableCollection<DeviceInfo> DevicesList
        {
            get => devicesList;
            set { Set(() => DevicesList, ref devicesList, value); }
        }
        private List<DeviceInfo> selectedDeviceInfoList;
        public List<DeviceInfo> SelectedDeviceInfoList
        {
            get { return selectedDeviceInfoList; }
            set { Set(() => SelectedDeviceInfoList, ref selectedDeviceInfoList, value); }
        }

        public DevicesInfoViewModel()
        {
            // All three collections start empty rather than null, so bindings and callers can
            // enumerate them before any data arrives.
            deviceLimitReachedList = new ObservableCollection<DeviceInfo>();
            devicesList = new ObservableCollection<DeviceInfo>();
            selectedDeviceInfoList = new List<DeviceInfo>();
            // The synchronized dispatcher runs the actor's message handling on the synchronization
            // context of the thread that builds this view model. That lets the actor write bound
            // properties without marshalling to the UI thread.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new DevicesInfoViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }
        private RelayCommand loadStateData;
        public RelayCommand LoadStateDataCommand
        {
            get
            {
                // Created on first access and then cached, so every binding that reads the
                // property gets the same command instance.
                return loadStateData ?? (loadStateData = new RelayCommand(() => ExecuteLoadStateData()));
            }
        }

        private void ExecuteLoadStateData()
        {
            Actor.Tell(DevicesInfoViewActorCommands.LoadStateData);
        }
        



        private RelayCommand<List<DeviceInfo>> loadMultiDevicesDeltionData;
        public RelayCommand<List<DeviceInfo>> LoadMultiDevicesDeltionDataCommand
        {
            get
            {
                return loadMultiDevicesDeltionData ?? (loadMultiDevicesDeltionData = new RelayCommand<List<DeviceInfo>>((devicesList) => ExecuteLoadMultiDevicesDeltionData(devicesList)));
            }
        }

        private void ExecuteLoadMultiDevicesDeltionData(List<DeviceInfo> deviceslist)
        {
            // Copies the passed list into a new collection and assigns it through the property, so
            // the view is told the whole collection was replaced rather than individual items. A
            // null argument makes the ObservableCollection constructor throw.
            DevicesList = new ObservableCollection<DeviceInfo>(deviceslist);
        }
        private RelayCommand deleteDeviceCommand;
        public RelayCommand DeleteDeviceCommand
        {
            get
            {
                return deleteDeviceCommand ?? (deleteDeviceCommand = new RelayCommand(() => ExecuteDeleteDeviceCommand()));
            }
        }

        #region Devices List

        public const string OnGetDevicesException = "GetDevicesException";
        private string _getDevicesException;
        public string GetDevicesException
        {
            get => _getDevicesException;
            set { Set(OnGetDevicesException, ref _getDevicesException, value); }
        }

        private RelayCommand getDevicesToDeleteCommand;
        public RelayCommand GetDevicesToDeleteCommand
        {
            get
            {
                return getDevicesToDeleteCommand ?? (getDevicesToDeleteCommand = new RelayCommand(() => ExecuteGetDevicesToDeleteCommand()));
            }
        }

        public void ExecuteGetDevicesToDeleteCommand()
        {
            // Busy is raised before the message goes out so the view can show progress
            // immediately.
            IsBusy = true;
            Actor.Tell(DevicesInfoViewActorCommands.GetDevices);
        }

        private void ExecuteDeleteDeviceCommand()
        {
            // Same busy-then-tell order as the fetch command, so the view reflects the pending
            // delete at once.
            IsBusy = true;
            Actor.Tell(DevicesInfoViewActorCommands.DeleteDevice);
        }

        #endregion

        public override void OnAppearing()
        {
            base.OnAppearing();
            ActorSystemRefs.AccountManager.Tell(new SubscribeToDevices(Actor));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromDevices(Actor));
        }
    }


}
