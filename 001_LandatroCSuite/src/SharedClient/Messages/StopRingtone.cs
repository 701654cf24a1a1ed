namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Stops the ringtone of an incoming or outgoing call.
    /// </summary>
    public class StopRingtone
    {
    }
}
