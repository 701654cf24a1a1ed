/*
 * Holds one device's sign-in values in settable properties, with no checks or defaults.
 */
using Landatro.CSuite.Core.Enums;

namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Signs a device in on the chat link.
    /// </summary>
    public class AuthenticationRequestV1 : BaseRequest
    {
        public string UserId { get; set; }
        public string DeviceId { get; set; }
        public string Password { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Comes from Core.Enums, unlike the request types in this namespace.
        /// </summary>
        public Platform PlatformType { get; set; }
        public string Version { get; set; }
        public string LibVersion { get; set; }
        public string ProtocolMode { get; set; }
        /// <summary>
        /// Message and voice tokens are separate fields, so a device can send either one alone.
        /// </summary>
        public string DeviceMessageToken { get; set; }
        public string DeviceVoiceToken { get; set; }
    }
}
