/*
 * SwitchAccount is a data-free signal with a shared Instance; SwitchProtocolMode pairs an account
 * id with the ProtocolModeType to switch it to.
 */
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SwitchAccount
    {
        public SwitchAccount() { }

        public static SwitchAccount Instance = new SwitchAccount();
    }

    public class SwitchProtocolMode
    {
        public ProtocolModeType ModeType { get; private set; }
        public string AccountId { get; private set; }
        public SwitchProtocolMode(string accountId,ProtocolModeType modeType)
        {
            AccountId = accountId;
            ModeType = modeType;
        }
    }
    
}
