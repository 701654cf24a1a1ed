namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// An administrator's change of kind Type; Data is its JSON payload.
    /// </summary>
    public class IncomingAdminEvent : PushedEvent
    {
        public AdminEventType Type { get; set; }
        public string Data { get; set; }
    }
}
