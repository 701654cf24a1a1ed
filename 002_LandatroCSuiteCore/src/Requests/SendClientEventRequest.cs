namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// A client event of kind Type (avatar, status, last seen, delete for all...); Data is its JSON payload.
    /// </summary>
    public class SendClientEventRequest : BaseRequest
    {
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
        public string ReceiverUserId { get; set; }
        public ClientEventType Type { get; set; }
        public string Data { get; set; }
    }
}
