/*
 * Data-free signal message with a shared static Instance for reuse.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class NetworkDisconnected
    {
        public NetworkDisconnected() { }

        public static NetworkDisconnected Instance = new NetworkDisconnected();
    }
}
