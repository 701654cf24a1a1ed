/*
 * Reports an app state as a ClientEventType, together with a user id and an online flag, all fixed
 * by the constructor.
 */
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SendAppStateMessage
    {
        public ClientEventType AppState { get; private set; }
        public string UserId { get; private set; }
        public bool IsOnline { get; private set; }

        public SendAppStateMessage(ClientEventType appState,string userId,bool isOnline)
        {
            AppState = appState;
            UserId = userId;
            IsOnline =isOnline;
        }
    }
}
