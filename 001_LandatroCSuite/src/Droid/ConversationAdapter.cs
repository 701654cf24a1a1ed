/*
 * Binds a ConversationViewModel's messages to RecyclerView rows and keeps them current in two
 * ways. It subscribes to the current Messages collection, and it watches the Messages property so
 * that subscription is replaced when the collection is swapped. Row taps, long presses and
 * reply-banner taps are passed on as events carrying the row position. The selection set lives
 * only here. One MediaPlayer is shared by all audio rows, and playingMessageToken tells
 * OnBindViewHolder which row's toggle shows playing.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Graphics;
using Android.Media;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Newtonsoft.Json;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The chat's messages, oldest first, as the view model's live collection holds them: every
    /// change to it redraws the list. Each row shows the sender (others' messages in groups), the
    /// message it replies to, a picture or video thumbnail, the message as the reply banner words
    /// it, and the time with the status of the user's own messages. Selected rows are shaded.
    /// </summary>
    public class ConversationAdapter : RecyclerView.Adapter
    {
        private readonly ConversationActivity context;
        /// <summary>
        /// Keys are row positions, not messages, so a selection stays on its position if rows
        /// shift.
        /// </summary>
        private readonly SparseBooleanArray selectedItems = new SparseBooleanArray();
        public ConversationViewModel viewModel;
        /// <summary>
        /// Disposing it stops the redraws on changes to the messages.
        /// </summary>
        public IDisposable realmNotificationToken;
        /// <summary>
        /// Null until the first PlayPause. It then holds the player of the last message played
        /// until another message replaces it.
        /// </summary>
        private MediaPlayer player;
        /// <summary>
        /// Token of the message loaded into player. PlayPause compares it to decide whether to
        /// reuse the player or replace it.
        /// </summary>
        private string playingMessageToken;
        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemLongClick;
        public event EventHandler<int> ReplyMsgItemClick;

        public ConversationAdapter(ConversationActivity context, ConversationViewModel viewModel)
        {
            this.context = context;
            this.viewModel = viewModel;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Subscribing at construction lets the first collection's changes redraw the list
            // without waiting for a property change.
            SubscribeToMessages();
        }

        /// <summary>
        /// A null collection counts as empty, so the list can be shown before any messages load.
        /// </summary>
        public override int ItemCount => viewModel.Messages == null ? 0 : viewModel.Messages.Count;

        /// <summary>
        /// A new collection replaces the old one when the chat's messages are loaded again.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ConversationViewModel.Messages))
            {
                // The old subscription is ended before the new one is made, so the previous
                // collection no longer triggers redraws.
                realmNotificationToken?.Dispose();
                SubscribeToMessages();
                context.RunOnUiThread(NotifyDataSetChanged);
            }
        }

        private void SubscribeToMessages()
        {
            var messages = viewModel.Messages;
            if (messages == null)
            {
                // With no collection the token is cleared, and the null-conditional Dispose above
                // then does nothing.
                realmNotificationToken = null;
                return;
            }
            // The handler is kept in a local so that Subscription can later remove exactly this
            // delegate.
            NotifyCollectionChangedEventHandler handler = (sender, e) => context.RunOnUiThread(NotifyDataSetChanged);
            messages.CollectionChanged += handler;
            // The captured local messages, not the property, is what Dispose unsubscribes from, so
            // the right collection is released after Messages changes.
            realmNotificationToken = new Subscription(() => messages.CollectionChanged -= handler);
        }

        public void ToggleSelection(int position)
        {
            // A selected position is deleted and an unselected one is stored as true. Only that
            // row is rebound.
            if (selectedItems.Get(position))
            {
                selectedItems.Delete(position);
            }
            else
            {
                selectedItems.Put(position, true);
            }
            NotifyItemChanged(position);
        }

        /// <summary>
        /// The caller redraws the list afterwards.
        /// </summary>
        public void RemoveSelection()
        {
            selectedItems.Clear();
        }

        /// <summary>
        /// Plays the audio message's file as the recorder preview plays a take; a tap while it plays
        /// pauses it, and the next resumes it. Another message's file takes the player's place.
        /// </summary>
        public void PlayPause(Message message)
        {
            try
            {
                // A different message, or the first play, releases the old player and loads this
                // message's file. The same message reuses the prepared player, so a second tap
                // pauses it and a third resumes it.
                if (message.MessageToken != playingMessageToken)
                {
                    player?.Release();
                    player = new MediaPlayer();
                    player.SetDataSource(SharedUtils.GetFileAbsolutePath(message, ActorSystemRefs.ActiveAccount));
                    player.Prepare();
                    // When playback ends, every row is rebound so the toggle returns to off.
                    player.Completion += (sender, e) => NotifyDataSetChanged();
                    // The token is stored only after Prepare returns. If loading throws, the catch
                    // below leaves the token naming the previous message.
                    playingMessageToken = message.MessageToken;
                }
                if (player.IsPlaying)
                {
                    player.Pause();
                }
                else
                {
                    player.Start();
                }
            }
            catch (Exception)
            {
            }
            // Rebinding every row after each tap keeps both the tapped row and any row that was
            // playing before in step.
            NotifyDataSetChanged();
        }

        public int GetSelectedCount()
        {
            // Deselected positions are deleted rather than set to false, so Size equals the number
            // selected.
            return selectedItems.Size();
        }

        public SparseBooleanArray GetSelectedIds()
        {
            // This is the adapter's own array, so the caller sees later toggles through it.
            return selectedItems;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.conversation_item, parent, false);
            return new MessageViewHolder(itemView, this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = (MessageViewHolder)holder;
            Message message = viewModel.Messages[position];
            // A message is the user's own when its sender equals the active account.
            bool isOwnMessage = message.Sender == ActorSystemRefs.ActiveAccount;
            vh.SenderTextView.Text = message.SenderName;
            // The sender name appears only on others' non-info messages in a group. For example, a
            // one-to-one message has no GroupId and hides it.
            vh.SenderTextView.Visibility = isOwnMessage || string.IsNullOrEmpty(message.GroupId) || message.Type.HasFlag(MessageType.Info) ? ViewStates.Gone : ViewStates.Visible;
            // The original message is fetched from the local database on every bind. A reply whose
            // original is not found shows no banner.
            Message repliedMessage = message.IsReplyMsg && !string.IsNullOrEmpty(message.ReplyMessageToken) ? RealmDatabase.GetMessage(ActorSystemRefs.ActiveAccount, message.ReplyMessageToken) : null;
            vh.ReplyTextView.Visibility = repliedMessage == null ? ViewStates.Gone : ViewStates.Visible;
            vh.ReplyTextView.Text = repliedMessage == null ? string.Empty : context.GetReplyMessageData(repliedMessage);
            byte[] thumbnail = GetThumbnail(message);
            vh.ThumbnailImageView.Visibility = thumbnail == null ? ViewStates.Gone : ViewStates.Visible;
            if (thumbnail != null)
            {
                vh.ThumbnailImageView.SetImageBitmap(BitmapFactory.DecodeByteArray(thumbnail, 0, thumbnail.Length));
            }
            vh.MessageTextView.Text = context.GetReplyMessageData(message);
            // For example, an own message created at 09:30 reads "09:30" followed by a space and
            // its status. Others' messages show only the time.
            vh.TimeTextView.Text = message.CreatedAt.LocalDateTime.ToString("HH:mm") + (isOwnMessage ? " " + message.Status : string.Empty);
            vh.TagImageView.Visibility = message.IsTagged ? ViewStates.Visible : ViewStates.Gone;
            vh.PlayPauseButton.Visibility = message.Type.HasFlag(MessageType.Audio) ? ViewStates.Visible : ViewStates.Gone;
            // The toggle is checked only on the row whose message is loaded in the player, and
            // only while it plays.
            vh.PlayPauseButton.Checked = message.MessageToken == playingMessageToken && player.IsPlaying;
            // The selection lookup uses the same position keys that ToggleSelection stores.
            vh.ItemView.SetBackgroundColor(selectedItems.Get(position) ? Color.ParseColor("#E6E6E6") : Color.Transparent);
        }

        /// <summary>
        /// Picture and video messages carry their thumbnail in the JSON of their text.
        /// </summary>
        private static byte[] GetThumbnail(Message message)
        {
            try
            {
                // Image is tested before Video, so a type that carries both flags is read as an
                // image.
                if (message.Type.HasFlag(MessageType.Image))
                {
                    // Text that does not parse as this JSON ends in null, which hides the
                    // thumbnail view.
                    return JsonConvert.DeserializeObject<ImageMessageInfo>(message.Text).Thumbnail;
                }
                if (message.Type.HasFlag(MessageType.Video))
                {
                    return JsonConvert.DeserializeObject<VideoMessageInfo>(message.Text).Thumbnail;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        private class MessageViewHolder : RecyclerView.ViewHolder
        {
            public MessageViewHolder(View itemView, ConversationAdapter adapter) : base(itemView)
            {
                SenderTextView = itemView.FindViewById<TextView>(Resource.Id.conversation_item_sender);
                ReplyTextView = itemView.FindViewById<TextView>(Resource.Id.conversation_item_reply);
                ThumbnailImageView = itemView.FindViewById<ImageView>(Resource.Id.conversation_item_thumbnail);
                MessageTextView = itemView.FindViewById<TextView>(Resource.Id.conversation_item_message);
                TimeTextView = itemView.FindViewById<TextView>(Resource.Id.conversation_item_time);
                TagImageView = itemView.FindViewById<ImageView>(Resource.Id.ivtag);
                PlayPauseButton = itemView.FindViewById<ToggleButton>(Resource.Id.tb_play_pause);
                // LayoutPosition is read at the time of the tap, so it matches the current list.
                itemView.Click += (sender, e) => adapter.ItemClick?.Invoke(adapter, LayoutPosition);
                itemView.LongClick += (sender, e) => adapter.ItemLongClick?.Invoke(adapter, LayoutPosition);
                ReplyTextView.Click += (sender, e) => adapter.ReplyMsgItemClick?.Invoke(adapter, LayoutPosition);
                // The play toggle raises the same ItemClick as a tap on the row, so the activity
                // handles both the same way.
                PlayPauseButton.Click += (sender, e) => adapter.ItemClick?.Invoke(adapter, LayoutPosition);
            }

            public TextView SenderTextView { get; private set; }
            public TextView ReplyTextView { get; private set; }
            public ImageView ThumbnailImageView { get; private set; }
            public TextView MessageTextView { get; private set; }
            public TextView TimeTextView { get; private set; }
            public ImageView TagImageView { get; private set; }
            public ToggleButton PlayPauseButton { get; private set; }
        }

        /// <summary>
        /// Wraps an unsubscribe action so the collection subscription can be held and ended as an
        /// IDisposable.
        /// </summary>
        private class Subscription : IDisposable
        {
            private readonly Action unsubscribe;

            public Subscription(Action unsubscribe)
            {
                this.unsubscribe = unsubscribe;
            }

            public void Dispose()
            {
                // The action runs again on each call to Dispose.
                unsubscribe();
            }
        }
    }
}
