/*
 * Account-related messages: a request naming who asks for account info, the account details to
 * store, and a notice that a call session was accepted on a given account.
 */
using System.Collections.Generic;
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class FetchAccountInfo
    {
        /// <summary>
        /// Has a public setter: unlike the other messages here, the sender id can be changed after
        /// construction.
        /// </summary>
        public string SenderUserId { get; set; }
        public FetchAccountInfo(string senderUserId)
        {
            SenderUserId = senderUserId;
        }
    }
    public class SaveAccountInformation
    {
        public string DialingNumber { get; private set; }
        public string VoicePassword { get; private set; }
        public string VoiceServerIP { get; private set; }
        public string AzureStorageSASToken { get; private set; }
        public List<DeviceInfo> DeviceInfo { get; private set; }
        public string EventId { get; private set; }
        /// <summary>
        /// Bundles the dialing number, voice credentials, voice server address, storage SAS token,
        /// list of DeviceInfo entries and event id in one message, storing each as given.
        /// </summary>
        public SaveAccountInformation(string dialingNumber, string voicePassword, string voiceServerIP, string azureStorageSASToken, List<DeviceInfo> deviceInfo, string eventId)
        {
            DialingNumber = dialingNumber;
            VoicePassword = voicePassword;
            VoiceServerIP = voiceServerIP;
            AzureStorageSASToken = azureStorageSASToken;
            DeviceInfo = deviceInfo;
            EventId = eventId;
        }
    }

    public class CallAccepted
    {
        public string SessionId { get; private set; }
        public string ActiveAccount { get; private set; }

        public CallAccepted(string sid, string activeAccount)
        {
            SessionId = sid;
            ActiveAccount = activeAccount;
        }

    }
}
