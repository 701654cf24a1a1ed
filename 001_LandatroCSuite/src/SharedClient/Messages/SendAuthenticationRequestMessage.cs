namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Sent by the chat link once the channel is up, so the connection actor signs in.
    /// </summary>
    public class SendAuthenticationRequestMessage
    {
    }
}
