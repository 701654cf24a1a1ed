/*
 * Shows platform notifications for events the account manager publishes. The constructor takes the
 * notification service from ActorSystemRefs and subscribes itself with the account manager, then
 * each handler passes its message's fields to one method of that service. A saved message is first
 * looked up in the local database by account and token, and nothing is shown when the lookup
 * returns null.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Helpers;
using Serilog;
using Landatro.CSuite.Core.Messages;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class NotificationActor : ReceiveActor
    {
        /// <summary>
        /// Read once at construction, so a later change to ActorSystemRefs.NotificationService does
        /// not reach this actor.
        /// </summary>
        INotificationService _notificationService;
        public NotificationActor()
        {
            _notificationService = ActorSystemRefs.NotificationService;
            ActorSystemRefs.AccountManager.Tell(new SubscribeToMessages(Context.Self));
            Ready();
        }

        private void Ready()
        {
            Receive<MessageSaved>(message =>
            {
                var msg = RealmDatabase.GetMessage(message.AccountId, message.MessageToken);

                if (msg != null)
                    _notificationService.ShowMessage(message.AccountId, msg);
            });

            Receive<JingleMessage>(message =>
            {
                // The current call state is read from SharedUtils at the moment the jingle
                // arrives.
                _notificationService.ShowCallNotification(SharedUtils.CurrentCallState, message);
            });

            Receive<ShowGroupCreateNotification>(message =>
            {
                _notificationService.ShowGroupCreatedNotification(message.AccountId, message.Message);
            });

            Receive<IncomingCall>(message =>
            {
                _notificationService.ShowIncomingCall(message);
            });

            Receive<ShowCallKitCall>(message =>
            {
                _notificationService.ShowCallKitIncomingCall(message.JingleMessage, message.DisplayName, message.ReceiverId, message.Sid);
            });

            Receive<VoiceCallSessionTerminate>(message =>
            {
                _notificationService.TerminateCallKitCall(message.UserDeviceId, message.JingleActionType, message.ReasonForDisconnectcall, message.DisplayName, message.JingleMessage);
            });

            Receive<ShowMissedCallNotification>(message =>
            {
                _notificationService.MissedCallNotification(message.JingleMessage, message.UserName, message.DisplayName);
            });

            Receive<NotifyAlertMessage>(message =>
            {
                _notificationService.ShowAlertMessage(message.AccountId, message.Message);
            });
        }
    }
}
