/*
 * A marker with no data; senders can reuse the shared static Instance.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class ActorShutdown
    {
        public static ActorShutdown Instance = new ActorShutdown();
    }
}
