using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Media;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Newtonsoft.Json;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// The phone's notifications for new messages, calls and alerts, one per NotifyId: a newer
    /// one of the same kind replaces the older. Tapping a message notification opens its chat,
    /// tapping a call notification brings back its call screen through the dashboard.
    /// </summary>
    public class AndroidNotificationService : INotificationService
    {
        private readonly Context context;
        public NotificationManager notificationManager;
        private int messageCount;

        public AndroidNotificationService(Context context)
        {
            this.context = context;
            notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
        }

        /// <summary>
        /// Nothing is shown for the user's own messages or for the chat that is open; several
        /// messages are counted, for example "3 new messages".
        /// </summary>
        public void ShowMessage(string accountId, Message msg)
        {
            var conversationId = string.IsNullOrEmpty(msg.GroupId) ? msg.Sender : msg.GroupId;
            if (msg.Sender == accountId || (Util.IsAppInChatView && Util.ChatUserName == conversationId))
            {
                return;
            }
            messageCount++;
            var text = messageCount > 1 ? $"{messageCount} new messages" : msg.Type.HasFlag(MessageType.Text) || msg.Type.HasFlag(MessageType.Info) ? msg.Text : msg.Type.ToString();
            Notify(NotifyId.Message, msg.SenderName, text, ConversationIntent(conversationId, accountId));
        }

        public void ClearNotification()
        {
            notificationManager.Cancel((int)NotifyId.Message);
        }

        public void ResetNotificationCount()
        {
            messageCount = 0;
        }

        public void PlayNotificationSound()
        {
            MediaPlayer.Create(context, Resource.Raw.Ding_Dong).Start();
        }

        public void ClearCallNotification()
        {
            notificationManager.Cancel((int)NotifyId.Incall);
        }

        /// <summary>
        /// Idle clears the call's notification; any other state shows the call with that state.
        /// </summary>
        public void ShowCallNotification(CallState callState, JingleMessage callArgs)
        {
            if (callState == CallState.Idle || callArgs == null)
            {
                ClearCallNotification();
                return;
            }
            var callNavArgs = new VoiceCallNavArgs
            {
                Initiator = callArgs.Initiator,
                DisplayName = callArgs.DisplayName,
                RecipientIds = callArgs.RecipientIds,
                CallType = callArgs.VoiceCallType,
                Sid = callArgs.Sid,
                AccountId = callArgs.AccountId
            };
            var intent = new Intent(context, typeof(DashbaordActivity));
            intent.PutExtra(DashbaordActivity.VoiceCallArgs, JsonConvert.SerializeObject(callNavArgs));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.SingleTop);
            Notify(NotifyId.Incall, callArgs.DisplayName, callState.ToString(), intent);
        }

        public void MissedCallNotification(JingleMessage callArgs, string userName, string displayName)
        {
            Notify(NotifyId.MissedCall, context.GetString(Resource.String.strmissedcall), displayName, ConversationIntent(userName, callArgs.AccountId));
        }

        public void ShowGroupCreatedNotification(string accountId, Message msg)
        {
            Notify(NotifyId.Custom, msg.SenderName, msg.Text, ConversationIntent(msg.GroupId, accountId));
        }

        /// <summary>
        /// Rings: the incoming call screen opens over whatever is on the phone.
        /// </summary>
        public void ShowIncomingCall(IncomingCall incomingCall)
        {
            var intent = new Intent(context, typeof(global::Landatro.IncomingCallActivity));
            intent.PutExtra("IncomingCallArgs", JsonConvert.SerializeObject(incomingCall));
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ExcludeFromRecents);
            context.StartActivity(intent);
        }

        /// <summary>
        /// CallKit is the iPhone's call screen; on Android the call rings through ShowIncomingCall.
        /// </summary>
        public void ShowCallKitIncomingCall(JingleMessage message, string displayName, string receiverId, string sid)
        {
        }

        /// <summary>
        /// The call ended, so its notification goes.
        /// </summary>
        public void TerminateCallKitCall(string reciverDeviceId, CallActionType callActionType, CallDisconnectedReason reason, string displayName, JingleMessage message = null)
        {
            ClearCallNotification();
        }

        public void ShowAlertMessage(string accountId, string message)
        {
            Notify(NotifyId.Alert, context.GetString(Resource.String.app_name), message, new Intent(context, typeof(WelcomeActivity)));
        }

        private Intent ConversationIntent(string friendId, string accountId)
        {
            var intent = new Intent(context, typeof(ConversationActivity));
            intent.PutExtra("friendId", friendId);
            intent.PutExtra("accountId", accountId);
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            return intent;
        }

        private void Notify(NotifyId id, string title, string text, Intent intent)
        {
            var pendingIntent = PendingIntent.GetActivity(context, (int)id, intent, PendingIntentFlags.UpdateCurrent);
            var notification = new Notification.Builder(context)
                .SetContentTitle(title)
                .SetContentText(text)
                .SetSmallIcon(Resource.Mipmap.ic_launcher)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent)
                .Build();
            notificationManager.Notify((int)id, notification);
        }
    }
}
