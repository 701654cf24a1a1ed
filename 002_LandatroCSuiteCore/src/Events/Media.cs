/*
 * Top-level media type names, numbered 0 to 8 in declaration order.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum Media
    {
        Application,

        Audio,

        Example,

        Image,

        Message,

        Model,

        Multipart,

        Text,

        Video
    }
}
