namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// Transport of the chat link, stored as AccountSettings.SelectedProtocolMode (1 or 2).
    /// </summary>
    public enum ProtocolMode
    {
        DotNetty = 1,
        SignalR = 2
    }
}
