/*
 * Small app-wide enums for app lifecycle state, which call screen shows, passcode change actions
 * and the wire protocol, where Netty is 1 and SignalR is 2.
 */
namespace Landatro.CSuite.SharedClient.Helpers
{
    public enum AppStateType
    {
        Active,
        Background,
        Inactive
    }

    public enum CallScreenState
    {
        None,
        Dial,
        Incoming,
        InCall
    }

    public enum PasscodeChangeType
    {
        TurnPasscodeOn,
        TurnPasscodeOff,
        ChangePasscode
    }

    public enum ProtocolModeType
    {
        Netty = 1,
        SignalR = 2
    }
}
