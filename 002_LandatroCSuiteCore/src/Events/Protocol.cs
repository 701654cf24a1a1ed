/*
 * Transport protocol, whose only member is Udp at 0.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum Protocol
    {
        Udp
    }
}
