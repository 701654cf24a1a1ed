/*
 * Backs a devices screen by writing everything it learns into the view model passed to its
 * constructor: the device list, IsBusy, DeleteDeviceStatus and GetDevicesException.
 * DevicesInfoViewActorCommands values either reload the list from the local Realm store, fetch it
 * from the server through the API actor, or delete the selected devices. DevicesUpdated events
 * then add a single device or refresh the list after a removal. The active account, the account
 * manager, the API actor and navigation all come from the static ActorSystemRefs.
 */
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ClientEventType = Landatro.CSuite.Core.Events.ClientEventType;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class DevicesInfoViewActor : ReceiveActor
    {
        /// <summary>
        /// The only state the actor holds; handlers mutate this view model directly and never
        /// return results to the sender.
        /// </summary>
        private readonly DevicesInfoViewModel _viewModel;
        public DevicesInfoViewActor(DevicesInfoViewModel viewModel)
        {
            _viewModel = viewModel;
            // Handlers must be registered during construction for a ReceiveActor, so Ready is
            // called from the constructor.
            Ready();
        }

        private void Ready()
        {
            // ReceiveAsync keeps the actor from taking its next message until the awaited Ask
            // completes, so a DevicesUpdated arriving meanwhile waits in the mailbox.
            ReceiveAsync<DevicesInfoViewActorCommands>(async command =>
            {
                switch (command)
                {
                    case DevicesInfoViewActorCommands.LoadStateData:
                        var devicesInfoList = RealmDatabase.GetDevicesInfoList(ActorSystemRefs.ActiveAccount);
                        // The whole collection is replaced rather than edited, so the bound view
                        // receives a new ObservableCollection.
                        _viewModel.DevicesList = new ObservableCollection<DeviceInfo>(devicesInfoList.ToList());
                        break;
                    case DevicesInfoViewActorCommands.DeleteDevice:
                        try
                        {
                            // Authorized path: one forced delete request per selected device is
                            // sent without waiting; the outcome arrives later as DevicesUpdated
                            // with type Remove, which clears IsBusy and the selection.
                            if (_viewModel.IsAutherized)
                            {
                                foreach (var a in _viewModel.SelectedDeviceInfoList)
                                    ActorSystemRefs.AccountManager.Tell(new SendDeviceDeleteRequest(a.DeviceId, ClientEventType.Force));
                            }
                            else
                            {
                                var response = await ActorSystemRefs.AccountAPIActor.Ask(new DeleteSelecetedDevices(_viewModel.SelectedDeviceInfoList.ToList()), null);
                                // A reply of any other type makes this cast throw, landing in the
                                // catch below; a null reply casts to null.
                                var states = (List<DevicesState>)response;
                                // A null or empty reply clears IsBusy, marks the delete as failed
                                // and skips the re-register and navigation steps.
                                if (states != null && states.Count() > 0)
                                {
                                    _viewModel.IsBusy = false;
                                    foreach (var device in states)
                                    {
                                        // DeleteDeviceStatus is overwritten for each entry, so the
                                        // last Removed or NotFound entry decides it; for [Removed,
                                        // NotFound] the first device leaves the list but the
                                        // status ends false.
                                        switch (device.Status)
                                        {
                                            case DeviceActionState.DeviceRemoved:
                                                // SingleOrDefault throws if two listed devices share
                                                // an id, which is handled by the catch below.
                                                var devicedelete = _viewModel.DevicesList.Where(x => x.DeviceId == device.DeviceId).SingleOrDefault();
                                                if (devicedelete != null)
                                                {
                                                    _viewModel.DevicesList.Remove(devicedelete);
                                                }
                                                _viewModel.DeleteDeviceStatus = true;
                                                break;
                                            case DeviceActionState.DeviceNotFound:
                                                _viewModel.DeleteDeviceStatus = false;
                                                break;
                                            default:    break;
                                        }
                                    }
                                    //After delete devices -Need to Re-Register ActiveAccount to notificationhub with updated deviceids
                                    ActorSystemRefs.AccountManager.Tell(CreateConnectionActor.Instance);
                                    // Runs after any non-empty reply, whatever statuses it held.
                                    ActorSystemRefs.Navigation.NavigateTo("DashboardPage");
                                }
                                else
                                {
                                    _viewModel.DeleteDeviceStatus = false;
                                    _viewModel.IsBusy = false;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Covers a failed or wrong-typed Ask reply and list errors; the delete
                            // is reported as failed.
                            _viewModel.DeleteDeviceStatus = false;
                            _viewModel.IsBusy = false;
                        }
                        break;
                    case DevicesInfoViewActorCommands.GetDevices:
                        try
                        {
                            var accountsettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                            // Ask throws if no reply comes within 60 seconds, which is handled by
                            // the catch below.
                            var getdevices = await ActorSystemRefs.AccountAPIActor.Ask(new GetUserDevicesListRequest(ActorSystemRefs.ActiveAccount, accountsettings.TenantID), TimeSpan.FromSeconds(60));
                            var devices = (List<UserDevicesList>)getdevices;
                            if (devices != null)
                            {
                                _viewModel.IsBusy = false;
                                List<DeviceInfo> devicesList = new List<DeviceInfo>();
                                foreach (var item in devices)
                                {
                                    var d = new DeviceInfo()
                                    {
                                        UserId = item.UserId,
                                        DeviceId = item.DeviceId,
                                        Platform = (Core.Enums.Platform)item.Type,
                                        DeviceName = item.DeviceName
                                    };
                                    devicesList.Add(d);
                                }
                                // An empty server list yields an empty collection; only a null
                                // reply counts as failure.
                                _viewModel.DevicesList = new ObservableCollection<DeviceInfo>(devicesList);
                            }
                            else
                            {
                                _viewModel.GetDevicesException = "Not able to get the deviceslist.Please try again";
                                _viewModel.IsBusy = false;
                            }
                        }
                        catch (Exception s)
                        {
                            // The busy flag is cleared and the error text is set on this path.
                            Serilog.Log.Error("Exception at calling Get Devicesfrom service: {Message}", s.Message);
                            _viewModel.GetDevicesException = "Not able to get the deviceslist.Please try again";
                            _viewModel.IsBusy = false;
                        }
                        break;
                }
            });
            // Events from the account manager reporting device registration or removal.
            Receive<DevicesUpdated>(message =>
            {

                try
                {
                    switch (message.Type)
                    {
                        case DeviceActionType.Add:
                            //Used to notify device register status
                            var device = RealmDatabase.GetDeviceInfo(message.DeviceId, ActorSystemRefs.ActiveAccount);
                            if (device != null)
                            {
                                _viewModel.DevicesList.Add(device);
                            }
                            break;
                        case DeviceActionType.Remove:
                            // A successful removal counts only while a selection is pending;
                            // otherwise the delete is marked failed.
                            if (message.Response == Errors.None && _viewModel.SelectedDeviceInfoList.Count() > 0)
                            {
                                var devicesInfoList = RealmDatabase.GetDevicesInfoList(ActorSystemRefs.ActiveAccount).ToList();
                                // If the store is now empty, the list and DeleteDeviceStatus are
                                // left as they were.
                                if (devicesInfoList != null && devicesInfoList.Count() > 0)
                                {
                                    _viewModel.DevicesList = new ObservableCollection<DeviceInfo>(devicesInfoList);
                                    _viewModel.DeleteDeviceStatus = true;
                                }
                            }
                            else
                            {
                                _viewModel.DeleteDeviceStatus = false;
                            }
                            // Both branches end here, finishing the busy state and emptying the
                            // selection.
                            _viewModel.IsBusy = false;
                            _viewModel.SelectedDeviceInfoList = new List<DeviceInfo>();
                            break;
                    }
                }
                catch (Exception)
                {
                    // A failure while reading the store marks the delete as failed.
                    _viewModel.DeleteDeviceStatus = false;
                }
            });
        }
    }
}
