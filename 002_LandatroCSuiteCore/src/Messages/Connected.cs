namespace Landatro.CSuite.Core.Messages
{
    /// <summary>
    /// The chat link is up and signed in. Carries no data; senders use the shared Instance.
    /// </summary>
    public class Connected
    {
        public static Connected Instance = new Connected();
    }
}
