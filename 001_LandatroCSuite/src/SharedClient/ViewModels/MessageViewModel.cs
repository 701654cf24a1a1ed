namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.Core.Requests;
    using Landatro.CSuite.SharedClient.Helpers;
    using Landatro.CSuite.SharedClient.Models;
    using GalaSoft.MvvmLight;
    using System;

    /// <summary>
    /// Base chat item. It mirrors sender, time and status from a Message and keeps the status in
    /// sync with it.
    /// </summary>
    public class MessageViewModel : BaseViewModel
    {
        /// <summary>
        /// The state of the Incoming property.
        /// </summary>
        private bool isIncoming;

        /// <summary>
        /// The state of the MessageStatus property.
        /// </summary>
        private MessageStatus status;

        /// <summary>
        /// The state of the SenderName property.
        /// </summary>
        private string senderName;

        /// <summary>
        /// The state of the CreatedAt property.
        /// </summary>
        private DateTimeOffset _createdAt;

        /// <summary>
        /// The state of the UnderlyingMessage property.
        /// </summary>
        private Message underlyingMessage;

        public MessageViewModel()
        {
        }

        protected MessageViewModel(Message message)
        {
            this.UnderlyingMessage = message;
        }

        public bool ShouldShowAvatar { get; set; }

        public bool ShouldShowName { get; set; }

        public bool ShouldShowDate { get; set; }

        /// <summary>
        /// Gets or sets the IsIncoming property.
        /// </summary>
        public bool IsIncoming
        {
            get
            {
                return isIncoming;
            }

            set
            {
                Set<bool>(nameof(IsIncoming), ref isIncoming, value);
            }
        }

        /// <summary>
        /// Gets or sets the Status property.
        /// </summary>
        public MessageStatus Status
        {
            get
            {
                return status;
            }

            set
            {
                Set<MessageStatus>(nameof(Status), ref status, value);
            }
        }

        /// <summary>
        /// Gets or sets the SenderName property.
        /// </summary>
        public string SenderName
        {
            get
            {
                return senderName;
            }

            set
            {
                Set<string>(nameof(SenderName), ref senderName, value);
            }
        }

        /// <summary>
        /// Gets or sets the CreatedAt property.
        /// </summary>
        public DateTimeOffset CreatedAt
        {
            get
            {
                return _createdAt;
            }

            set
            {
                Set<DateTimeOffset>(nameof(CreatedAt), ref _createdAt, value);
            }
        }

        /// <summary>
        /// Gets or sets the UnderlyingMessage property.
        /// </summary>
        public Message UnderlyingMessage
        {
            get
            {
                return underlyingMessage;
            }

            set
            {
                // The field is stored before the derived values are computed, because everything
                // below reads from it. Null is not accepted, since the Sender lookup would throw.
                Set<Message>(nameof(UnderlyingMessage), ref underlyingMessage, value);
                var owner = ActorSystemRefs.ActiveAccount;
                // A message counts as incoming whenever its sender differs from the active
                // account.
                IsIncoming = owner != underlyingMessage.Sender;
                CreatedAt = underlyingMessage.CreatedAt;
                SenderName = underlyingMessage.SenderName;
                Status = underlyingMessage.Status;
                // Key exchange messages show the sender's display name from the friend record. An
                // unknown friend gives an empty name.
                if (UnderlyingMessage.Type.HasFlag(MessageType.KeyExchange))
                {
                    this.SenderName = MsgSenderName(UnderlyingMessage.Sender);
                }

                // Status changes on the message propagate to this item without reassigning it.
                underlyingMessage.PropertyChanged += UnderlyingMessage_PropertyChanged;
                // Called last so overrides see the base fields already filled. When the base
                // constructor calls it, subclass fields are not yet initialised.
                OnUnderlyingMessageChanged(underlyingMessage);
            }
        }

        private string MsgSenderName(string friendId)
        {
            var friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);

            if (friend != null)
            {
                return friend.DisplayName;
            }

            return "";
        }

        private void UnderlyingMessage_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only status changes are mirrored. The name compared is the one the message raises,
            // not "Status".
            if (e.PropertyName == "_status")
            {
                Status = ((Message)sender).Status;
            }
        }

        protected virtual void OnUnderlyingMessageChanged(Message msg)
        {
        }
    }
}
