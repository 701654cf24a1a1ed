namespace Landatro.CSuite.SharedClient.Messages.VoIPCallManager
{
    /// <summary>
    /// Unregisters the voice number from its IAX server.
    /// </summary>
    public class UnRegisterVoiceCall
    {
    }
}
