/*
 * Data-free stop signal; senders may reuse the static Instance.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class StopIAXProcessThread
    {
        public StopIAXProcessThread() { }

        public static StopIAXProcessThread Instance = new StopIAXProcessThread();
    }
}
