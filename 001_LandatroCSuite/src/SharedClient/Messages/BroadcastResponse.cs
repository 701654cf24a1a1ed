/*
 * Wraps one broadcast id in a public field that the constructor assigns.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class BroadcastResponse
    {
        public string _broadcastId;
        public BroadcastResponse(string broadcastId)
        {
            _broadcastId = broadcastId;
        }
    }
}
