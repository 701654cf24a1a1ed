/*
 * Carries one flag stating whether a connection is up, set once by the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendConnectionResponse
    {
        public bool IsConnected { get; private set; }

        public SendConnectionResponse(bool isConnected)
		{
            IsConnected = isConnected;
		}
    }
}
