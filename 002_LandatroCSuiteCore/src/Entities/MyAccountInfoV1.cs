using System;
using ESS.ServerClient.Core;
using Landatro.CSuite.Core.Enums;

namespace Landatro.CSuite.Core.Entities
{
    /// <summary>
    /// Voice and storage credentials for the signed-in account, plus the devices currently logged
    /// in to it.
    /// </summary>
    public class MyAccountInfoV1
    {
        /// <summary>
        /// Represents dialing account number for voice calls
        /// </summary>
        public String DialingNumber { get; set; }

        /// <summary>
        /// Represents voice call account password.
        /// </summary>
        public String VoicePassword { get; set; }

        /// <summary>
        /// Voice server Ip Address.
        /// </summary>
        public String VoiceServerIP { get; set; }

        /// <summary>
        /// Server Access Token for uploading files to cloud.
        /// </summary>
        public String AzureStorageSASToken { get; set; }

        /// <summary>
        /// Array of currently logged in device details.
        /// </summary>
        public DeviceInfo[] DeviceInfo { get; set; }

        /// <summary>
        /// Parameterless constructor leaves every property null so the type can be filled by a
        /// serializer.
        /// </summary>
        public MyAccountInfoV1() { }
        /// <summary>
        /// Stores the given values as they are, with no checks; a null deviceInfo leaves DeviceInfo
        /// null.
        /// </summary>
        public MyAccountInfoV1(String dialingNumber, String voicePassword, String voiceServerIP, string azureStorageSASToken, DeviceInfo[] deviceInfo)
        {
            this.DialingNumber = dialingNumber;
            this.VoicePassword = voicePassword;
            this.VoiceServerIP = voiceServerIP;
            this.AzureStorageSASToken = azureStorageSASToken;
            this.DeviceInfo = deviceInfo;
        }
    }
}
