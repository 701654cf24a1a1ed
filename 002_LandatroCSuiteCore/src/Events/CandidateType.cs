/*
 * ICE candidate kinds, numbered 0 to 3 in declaration order.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum CandidateType
    {
        Host,
        Prflx,
        Relay,
        Srflx
    }
}
