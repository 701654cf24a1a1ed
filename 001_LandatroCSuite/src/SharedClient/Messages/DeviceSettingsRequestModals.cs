using Newtonsoft.Json;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Each JsonProperty repeats its property name, so renaming a C# property leaves the JSON field
    /// name unchanged.
    /// </summary>
    public class RemoveDevice
    {
        [JsonProperty("DeviceEntityId")]
        public string DeviceEntityId { get; set; }

        [JsonProperty("TenantId")]
        public int TenantId { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }
    }
    public enum DeviceActionType
    {
        Add,
        Update,
        Remove
    }
    }
