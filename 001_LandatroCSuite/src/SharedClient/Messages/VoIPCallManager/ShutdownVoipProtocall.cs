namespace Landatro.CSuite.SharedClient.Messages.VoIPCallManager
{
    /// <summary>
    /// Shuts the IAX engine down.
    /// </summary>
    public class ShutdownVoipProtocall
    {
    }
}
