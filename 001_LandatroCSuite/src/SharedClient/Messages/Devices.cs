/*
 * Device-deletion messages: SendDeviceDeleteRequest names the selected device and a
 * ClientEventType, while DeleteUserDevice pairs a device with its user, an optional event id and
 * an Errors result.
 */
using System;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using ClientEventType = Landatro.CSuite.Core.Events.ClientEventType;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendDeviceDeleteRequest
    {
        public string SelectedDeviceId { get; private set; }
        public ClientEventType Type { get; private set; }
        public SendDeviceDeleteRequest(string deviceId, ClientEventType type)
        {
            SelectedDeviceId = deviceId;
            Type = type;

        }
    }
    public class DeleteUserDevice
    {
        public string DeviceId { get; private set; }
        public string UserId { get; private set; }

        public string EventId { get; private set; }

        public Errors Response { get; private set; }
        /// <summary>
        /// Leaves EventId null; Response defaults to Errors.NO_ERR when the caller passes no
        /// result.
        /// </summary>
        public DeleteUserDevice(string deviceId, string userId, Errors response = Errors.NO_ERR)
        {
            DeviceId = deviceId;
            UserId = userId;
            Response = response;
        }
        /// <summary>
        /// Same fields as the overload above plus EventId; both overloads default Response to
        /// Errors.NO_ERR.
        /// </summary>
        public DeleteUserDevice(string deviceId, string userId,string eventId ,Errors response = Errors.NO_ERR)
        {
            DeviceId = deviceId;
            UserId = userId;
            EventId = eventId;
            Response = response;
        }
    }
}
