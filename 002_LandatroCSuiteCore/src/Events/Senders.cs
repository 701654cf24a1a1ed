/*
 * Which session parties send content, numbered 0 to 3, with Both as the default.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum Senders
    {
        Both,

        Initiator,

        None,

        Responder
    }
}
