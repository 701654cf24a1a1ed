namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// A page of contact details.
    /// </summary>
    public class IncomingFriendsInfoPageV1 : PushedEvent
    {

    }
}
