/*
 * What a track event refers to, numbered 0 to 2 in declaration order.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum TrackEventType
    {
        Message,

        FileTrack,

        Unknown
    }
}
