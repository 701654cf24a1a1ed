// Stand-in for the back end of Landatro CSuite: the tenants and users of users.json, and the devices
// and groups (kept between starts by ChatServer, with the events for devices that are offline).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Landatro.CSuite.Core.Entities;
using Newtonsoft.Json;

namespace Landatro.CSuite.Server
{
    public class Tenant
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class User
    {
        public string UserId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public int TenantId { get; set; }
        public string Licence { get; set; }
        public int DeviceLimit { get; set; }
        public string VoiceNumber { get; set; }
        public string VoicePassword { get; set; }
    }

    public class Group
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<string> Members { get; set; } = new List<string>();
        public List<string> Admins { get; set; } = new List<string>();
    }

    /// <summary>
    /// Everything the server knows. Callers lock the store while they read or change it.
    /// </summary>
    public class Store
    {
        public List<Tenant> Tenants { get; set; }
        public List<User> Users { get; set; }
        [JsonIgnore] public string ChatUrl;
        [JsonIgnore] public string VoiceHost;
        [JsonIgnore] public List<DeviceInfo> Devices = new List<DeviceInfo>();
        [JsonIgnore] public HashSet<string> RemovedDevices = new HashSet<string>();
        [JsonIgnore] public Dictionary<string, Group> Groups = new Dictionary<string, Group>();

        public static Store Load(string path)
        {
            return JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
        }

        public User FindUser(string userId)
        {
            return Users.FirstOrDefault(u => u.UserId == userId);
        }

        public List<DeviceInfo> DevicesOf(string userId)
        {
            return Devices.Where(d => d.UserId == userId).ToList();
        }

        public static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
