/*
 * Targets an existing SendMessage's Message at one receiver device; the new object shares that
 * same Message instance.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendDeviceMessage : SendMessage
    {
        public string ReceiverDeviceId { get; private set; }

        public SendDeviceMessage(SendMessage msg, string receiverDeviceId) : base(msg.Message)
        {
            ReceiverDeviceId = receiverDeviceId;
        }
    }
}
