/*
 * Describes the delivery state of one message on one device and builds a Models.DeviceMessage row
 * from it. Each read of DeviceMessage creates a new object whose Id joins device id and token with
 * an underscore, so "dev1" and "tok9" give "dev1_tok9".
 */
using System;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SaveDeviceMessage
    {
        public string DeviceId { get; private set; }

        public string MessageToken { get; private set; }

        public MessageStatus Status { get; private set; }

        public DateTimeOffset DeliverAt { get; private set; }

        public DateTimeOffset SeenAt { get; private set; }

        /// <summary>
        /// The row to store, keyed by device id and message token.
        /// </summary>
        public Models.DeviceMessage DeviceMessage => new Models.DeviceMessage
        {
            Id = DeviceId + "_" + MessageToken,
            DeviceId = DeviceId,
            MessageToken = MessageToken,
            _status = (int)Status
        };


        public SaveDeviceMessage(string deviceId, string msgToken, MessageStatus staus)
        {
            DeviceId = deviceId;
            MessageToken = msgToken;
            Status = staus;
        }

        /// <summary>
        /// DeliverAt is set only for Delivered and SeenAt only for Seen; any other status leaves
        /// both at default(DateTimeOffset), as the three-argument constructor always does.
        /// </summary>
        public SaveDeviceMessage(string deviceId, string msgToken, MessageStatus staus, DateTimeOffset deliverAt)
        {
            DeviceId = deviceId;
            MessageToken = msgToken;
            Status = staus;

            if (Status == MessageStatus.Delivered)
                DeliverAt = deliverAt;

            if (Status == MessageStatus.Seen)
                SeenAt = deliverAt;
        }        
    }
}
