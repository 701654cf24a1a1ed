using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Removes the device named in ClientEventRequest.
    /// </summary>
    public class RemoveUserDeviceRequest : BaseRequest
    {
        public ClientEvent ClientEventRequest { get; set; }
    }
}
