namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A server notice of kind Type; Data is its JSON payload.
    /// </summary>
    public class IncomingServerEvent : PushedEvent
    {
        public ServerEventType Type { get; set; }
        public string Data { get; set; }
    }
}
