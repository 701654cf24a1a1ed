/*
 * Messages for adding or removing an actor as a listener for device changes, plus the
 * DevicesUpdated notice, which names the changed device, the DeviceActionType performed and an
 * Errors result.
 */
using System;

using Akka.Actor;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SubscribeToDevices
    {
        public IActorRef Subscriber { get; }
        public SubscribeToDevices(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class UnsubscribeFromDevices
    {
        public IActorRef Subscriber { get; }
        public UnsubscribeFromDevices(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class DevicesUpdated
    {
        public string DeviceId { get; private set; }
        public DeviceActionType Type { get; private set; }
        public  Errors Response { get; private set; }
        /// <summary>
        /// Response defaults to Errors.NO_ERR when omitted.
        /// </summary>
        public DevicesUpdated(string deviceId, DeviceActionType type, Errors response = Errors.NO_ERR)
        {
            DeviceId = deviceId;
            Type = type;
            Response = response;
        }
    }

}
