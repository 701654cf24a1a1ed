namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    /// <summary>
    /// A call-signalling event handed to the call screen's handlers (for example when a
    /// conference call is accepted); the handlers read nothing from it.
    /// </summary>
    public class JingleEvent
    {
    }
}
