/*
 * Small model enums for where a file item belongs, group and forward modes, view actor commands,
 * and the VoIP protocol, IAX2 or SIP.
 */
namespace Landatro.CSuite.SharedClient.Models
{
    public enum FileItemType
    {
        Cloud,
        Chat,
        Profile
    }

    public enum GroupMode
    {
        None,
        Broadcast,
        Group,
        Forward,
        ConferenceCall
    }

    public enum ViewActorCommands
    {
        LoadStateData,
        GoBack
    }

    public enum VoIPProtocol
    {
        IAX2,
        SIP
    }
}
