/*
 * Describes one signed-in device of a user: its identity, name, platform, app version and tenant.
 * Five constructors each fill a different subset of properties. Any property a constructor leaves
 * out keeps its default, so DevicePlatform reads as Android (0), TenantId as 0 and the strings as
 * null.
 */
using System;
using Landatro.CSuite.Core.Enums;

namespace Landatro.CSuite.Core.Entities
{
    public class DeviceInfo
    {
        public String UserId { get; set; }

        public String DeviceId { get; set; }

        public String DeviceName { get; set; }

        public Enums.Platform DevicePlatform { get; set; }

        public String Version { get; set; }

        public int TenantId { get; set; }

        /// <summary>
        /// Leaves every property at its default, for callers that use object initializers.
        /// </summary>
        public DeviceInfo() { }
        /// <summary>
        /// Sets only the user and device ids, so DevicePlatform stays Android and TenantId stays 0.
        /// </summary>
        public DeviceInfo(String userId, String deviceId)
        {
            UserId = userId;
            DeviceId = deviceId;
        }
        /// <summary>
        /// Same as the six-argument form, except that Version stays null.
        /// </summary>
        public DeviceInfo(String userId, String deviceId, String deviceName, Platform platform, int tenantId)
        {
            UserId = userId;
            DeviceId = deviceId;
            DeviceName = deviceName;
            DevicePlatform = platform;
            TenantId = tenantId;
        }
        /// <summary>
        /// DeviceName and Version stay null, and TenantId stays 0.
        /// </summary>
        public DeviceInfo(String userId, String deviceId, Platform devicePlatform)
        {
            UserId = userId;
            DeviceId = deviceId;
            DevicePlatform = devicePlatform;
        }
        public DeviceInfo(String userId, String deviceId, String deviceName, Platform devicePlatform, String version, int tenantId)
        {
            UserId = userId;
            DeviceId = deviceId;
            DeviceName = deviceName;
            DevicePlatform = devicePlatform;
            Version = version;
            TenantId = tenantId;
        }
    }
}
