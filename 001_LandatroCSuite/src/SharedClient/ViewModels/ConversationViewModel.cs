/*
 * Backs one chat screen: it holds the conversation's bindable state, turns user commands into
 * requests for a per-screen ConversationViewActor, and builds outgoing text, media, forwarded and
 * call messages itself. The actor is handed this view model when it is created, and most commands
 * tell it only a bare enum. Any input such a command needs is therefore written to a field or
 * property before the Tell. Sends and forwards stamp each new message with fresh GUID tokens and
 * pass it to the actor, or to AccountManager for broadcasts, then clear the one-shot reply state.
 * OnAppearing and OnDisappearing add and remove the actor's three subscriptions for FriendId as a
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Realms;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Services;
using Newtonsoft.Json;
using Akka.Actor;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// One instance serves one conversation, named by FriendId. Friend must be set before any send,
    /// because the text, image, audio and file paths and the FriendType property read it directly.
    /// </summary>
    public class ConversationViewModel : BaseViewModel
    {

        #region property changed event names

        /// <summary>
        /// Property names for views that listen to PropertyChanged. Each one is the nameof the
        /// property whose setter raises it, so renaming that property keeps the constant in step.
        /// </summary>
        public const string OnIsYouExistsInGroup = nameof(IsYouExistsinGroup);
        public const string MessageDeletionForAllStatus = nameof(DeleteMsgForAllStatus);
        public const string UserProfileChangeAction = nameof(IsUserProfileChanged);
        public const string DisplayErrorMessage = nameof(ErrorMessage);
        #endregion

        #region private member

        /// <summary>
        /// Backing field for IsYouExistsinGroup. It is only written through that setter, which
        /// always raises a change.
        /// </summary>
        private bool isyouexisingroup;
        /// <summary>
        /// Reply state is one-shot. Every send path copies isReplyMsg and replyMsgToken into the
        /// new message and then resets them to false and empty, so a reply has to be set up again
        /// before each send.
        /// </summary>
        public bool isReplyMsg = false;
        public string replyMsgToken = string.Empty;
        private bool canProgress;
        /// <summary>
        /// Name raised by the CanProgress setter, for views that compare against it.
        /// </summary>
        public const string CanProgressPropertyName = nameof(CanProgress);

        /// <summary>
        /// Taken from ActorSystemRefs in the constructor. Video, audio and file sends use it for
        /// file sizes, durations and video resolution.
        /// </summary>
        private IFileInfo fileInfo;
        /// <summary>
        /// Written by FileTappedCommand just before the actor is told to open the full view.
        /// </summary>
        public Message selectedMessage;

        private IRealmCollection<Message> _messages;
        private string deleteMsgForAllStatus;
        private bool userProfileChanged;
        private ObservableCollection<Friend> groupmembersList;
        private string friendId;
        private string text;
        private string filePath;
        private byte[] thumbnail;
        private LocationInfo locationInfo;
        private string _lastSeen;
        private Friend _friend;
        private int _msgCount;
        private string selectedContextAction;
        /// <summary>
        /// Starts empty, not null. ForwardMessage clears it after each forward.
        /// </summary>
        private List<Message> selectedMessagesList;
        /// <summary>
        /// Filled by SendFileTrackInfoCommand right before the actor is told SendFileTrack.
        /// </summary>
        private string[] fileTrackData;

        #endregion

        #region public member

        /// <summary>
        /// The hand-written setters here and below raise PropertyChanged on every assignment, even
        /// when the value does not change. Assigning the same status string twice, such as
        /// "SentTextMessage" after each reply, therefore still notifies listeners.
        /// </summary>
        public bool IsYouExistsinGroup
        {
            get => isyouexisingroup;

            set
            {
                isyouexisingroup = value;
                base.RaisePropertyChanged(OnIsYouExistsInGroup);
            }
        }

        /// <summary>
        /// MvvmLight's Set raises PropertyChanged only when the new value differs. Setting
        /// CanProgress to true twice in a row notifies only once.
        /// </summary>
        public bool CanProgress { get => canProgress; set => Set(CanProgressPropertyName, ref canProgress, value); }

        /// <summary>
        /// Starts as "Typing.." in the constructor. Every assignment raises a change.
        /// </summary>
        public string UpdateUserTyping
        {
            get => updateUserTyping;

            set
            {
                updateUserTyping = value;
                base.RaisePropertyChanged(nameof(UpdateUserTyping));
            }
        }

        /// <summary>
        /// The send methods write status strings such as "SentTextMessage" here after a reply has
        /// been sent.
        /// </summary>
        public string UpdateReplyUI
        {
            get => updateReplyUI;

            set
            {
                updateReplyUI = value;
                base.RaisePropertyChanged(nameof(UpdateReplyUI));
            }
        }

        public string DeleteMsgForAllStatus
        {
            get => deleteMsgForAllStatus;

            set
            {
                deleteMsgForAllStatus = value;
                base.RaisePropertyChanged(MessageDeletionForAllStatus);
            }
        }

        public bool IsUserProfileChanged
        {
            get => userProfileChanged;

            set
            {
                userProfileChanged = value;
                base.RaisePropertyChanged(UserProfileChangeAction);
            }
        }

        /// <summary>
        /// A live Realm collection. Assigning a new collection swaps the binding source, while
        /// changes inside the collection are reported by Realm's own collection notifications.
        /// </summary>
        public IRealmCollection<Message> Messages { get => _messages; set => Set(nameof(Messages), ref _messages, value); }
        public ObservableCollection<Friend> GroupMembersList { get => groupmembersList; set => Set(nameof(GroupMembersList), ref groupmembersList, value); }
        /// <summary>
        /// Also read directly through the friendId field by the broadcast send, OnDisappearing and
        /// CheckYouExistsInGroup.
        /// </summary>
        public string FriendId { get => friendId; set => Set(nameof(FriendId), ref friendId, value); }
        /// <summary>
        /// Input text for text sends. ExecuteSendMessageCommand may rewrite it to drop leading
        /// newlines.
        /// </summary>
        public string Text { get => text; set => Set(nameof(Text), ref text, value); }
        public string FilePath { get => filePath; set => Set(nameof(FilePath), ref filePath, value); }
        /// <summary>
        /// None of the shown send paths read Thumbnail. They take thumbnails as method arguments
        /// instead.
        /// </summary>
        public byte[] Thumbnail { get => thumbnail; set => Set(nameof(Thumbnail), ref thumbnail, value); }
        public LocationInfo LocationInfo { get => locationInfo; set => Set(nameof(LocationInfo), ref locationInfo, value); }
        public string LastSeen { get => _lastSeen; set => Set(nameof(LastSeen), ref _lastSeen, value); }
        public Friend Friend { get => _friend; set => Set(nameof(Friend), ref _friend, value); }
        public int MessageCount { get => _msgCount; set => Set(nameof(MessageCount), ref _msgCount, value); }
        /// <summary>
        /// Reads straight through to Friend. It throws NullReferenceException if Friend has not
        /// been set yet, and it raises no change notification of its own.
        /// </summary>
        public FriendType FriendType => _friend.FriendType;
        public string SelectedContextAction { get => selectedContextAction; set => Set(nameof(SelectedContextAction), ref selectedContextAction, value); }
        /// <summary>
        /// Forwarding reads and then clears this list. Views that fill it must not expect its
        /// contents to survive a forward.
        /// </summary>
        public List<Message> SelectedMessagesList { get => selectedMessagesList; set => Set(nameof(SelectedMessagesList), ref selectedMessagesList, value); }
        /// <summary>
        /// Uses Set, so assigning the same array instance again raises no change.
        /// </summary>
        public string[] FileTrackData { get => fileTrackData; set => Set(nameof(FileTrackData), ref fileTrackData, value); }
        /// <summary>
        /// Plain auto-property that raises no change notification.
        /// </summary>
        public string ProgressTo { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Every string and list the actor might read is set to an empty value before the actor
        /// exists. The actor therefore never sees null for these fields. The friend id goes through
        /// FriendId, so that assignment raises a change.
        /// </summary>
        public ConversationViewModel(string friend)
        {
            updateUserTyping = "Typing..";
            groupmembersList = new ObservableCollection<Friend>();
            this._lastSeen = string.Empty;
            selectedMessagesList = new List<Message>();
            updateReplyUI = string.Empty;
            deleteMsgForAllStatus = string.Empty;
            errorMessage = string.Empty;
            infoMessageToken = string.Empty;
            this.FriendId = friend;
            fileInfo = ActorSystemRefs.FileInfo;
            // The synchronized dispatcher runs this actor's messages on the SynchronizationContext
            // of the thread that creates it. The actor receives this view model and can update its
            // bound properties on that context.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new ConversationViewActor(this))
                                                    .WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        #endregion

        #region Load Group Members Event

        private RelayCommand<string> loadGroupMembersComamnd;
        public RelayCommand<string> LoadGroupMembersComamnd
        {
            // Commands are created on first access and cached in their field, so every binding
            // gets the same instance. The same pattern repeats for each command below.
            get => loadGroupMembersComamnd ?? (loadGroupMembersComamnd = new RelayCommand<string>(groupId =>
            {
                ExecuteLoadGroupMembersComamnd(groupId);
            }));
        }

        /// <summary>
        /// Returns at once while IsBusy is true. The BusyContext scope wraps only the Tell, and an
        /// Akka Tell queues the message and returns immediately, so the busy scope ends before the
        /// actor has loaded anything.
        /// </summary>
        private void ExecuteLoadGroupMembersComamnd(string groupId)
        {
            if (IsBusy)
                return;

            using (BusyContext())
            {
                Actor.Tell(ConversationViewActorCommands.LoadGroupMembers);

            }
        }

        /// <summary>
        /// Builds the member list by comparing each participant's FriendId with each friend's
        /// UserId, leaving out the active account. Members who are not in the friend list are
        /// dropped. Example: participants {me, A, B} and friends {A, C} give [A]. If either Realm
        /// lookup returns null, the result is an empty collection. A friend who matches two
        /// participant rows is added twice.
        /// </summary>
        public ObservableCollection<Friend> GetGroupMembers(string groupId)
        {
            ObservableCollection<Friend> groupmemberslist = new ObservableCollection<Friend>();
            var group = RealmDatabase.GetGroupParticipants(ActorSystemRefs.ActiveAccount, groupId);
            var friendslist = RealmDatabase.GetFriends(ActorSystemRefs.ActiveAccount);

            if (group != null && friendslist != null)
            {
                foreach (var member in group)
                {
                    foreach (var friend in friendslist)
                    {
                        if (member.FriendId.Equals(friend.UserId) && !member.FriendId.Equals(ActorSystemRefs.ActiveAccount))
                        {
                            groupmemberslist.Add(friend);
                        }
                    }
                }
            }
            return groupmemberslist;
        }
        
        #endregion

        #region Load Message Event

        private RelayCommand<int> loadMessagesCommand;
        public RelayCommand<int> LoadMessagesCommand
        {
            get => loadMessagesCommand ?? (loadMessagesCommand = new RelayCommand<int>(
                (minMsgCount) =>
                {
                    ExecuteLoadMessagesCommand(minMsgCount);
                }));
        }

        /// <summary>
        /// Uses the same IsBusy guard as group members. The actor receives only the LoadMessages
        /// command.
        /// </summary>
        private void ExecuteLoadMessagesCommand(int minMsgCount)
        {
            if (IsBusy)
                return;

            using (BusyContext())
            {
                Actor.Tell(ConversationViewActorCommands.LoadMessages);

            }
        }
        #endregion

        #region Send Text Message

        private RelayCommand<int> sendMessageCommand;
        public RelayCommand<int> SendMessageCommand
        {
            get => sendMessageCommand ?? (sendMessageCommand = new RelayCommand<int>(
                (vaporTime) =>
                {
                    ExecuteSendMessageCommand(vaporTime);
                }));
        }

        /// <summary>
        /// Builds one text message from Text and MessageType, using one fresh GUID as the message
        /// token and another as the track id, then routes it by the conversation's FriendType. Text
        /// must be non-null, because the first step calls Contains on it.
        /// </summary>
        private void ExecuteSendMessageCommand(int vaporTime)
        {
            Landatro.CSuite.SharedClient.Messages.Message msg = null;

            // Leading newlines are stripped only when the very first character is a newline.
            // "\n\nHi\nthere" becomes "Hi\nthere", while "Hi\n" is left as it is. The result is
            // written back through Text, so the bound input updates.
            if (Text.Contains("\n"))
            {
                int index = Text.IndexOf('\n');
                if (index == 0)
                {
                    Text = Text.TrimStart(new char[] { '\n' });
                }
            }

            // User and BroadcastCast messages carry no group id. Group passes the group's own
            // UserId as the group id argument. All three are created Unsent and go to the view
            // actor after the switch.
            switch (this.Friend.FriendType)
            {
                case FriendType.User:
                    msg = new Landatro.CSuite.SharedClient.Messages.Message(Guid.NewGuid().ToString(), ActorSystemRefs.ActiveAccount, Friend.UserId,
                                                                            this.Text, this.MessageType, DateTimeOffset.UtcNow.UtcDateTime, Guid.NewGuid().ToString(),
                                                                            vaporTime, isReplyMsg, replyMsgToken, null, MessageStatus.Unsent);
                    break;
                case FriendType.Group:
                    msg = new Landatro.CSuite.SharedClient.Messages.Message(Guid.NewGuid().ToString(), ActorSystemRefs.ActiveAccount, Friend.UserId,
                                                                             this.Text, this.MessageType, DateTimeOffset.UtcNow.UtcDateTime, Guid.NewGuid().ToString(),
                                                                             vaporTime, isReplyMsg, replyMsgToken, Friend.UserId, MessageStatus.Unsent);
                    break;
                // Broadcasts bypass the view actor. The message is created already marked Sent and
                // handed to AccountManager with this conversation's friendId. The case returns
                // early, so it performs its own reply reset instead of reaching the shared one at
                // the end.
                case FriendType.Broadcast:
                    msg = new Landatro.CSuite.SharedClient.Messages.Message(Guid.NewGuid().ToString(), ActorSystemRefs.ActiveAccount, Friend.UserId,
                                                                             this.Text, this.MessageType, DateTimeOffset.UtcNow.UtcDateTime, Guid.NewGuid().ToString(),
                                                                             vaporTime, isReplyMsg, replyMsgToken, null, MessageStatus.Sent);
                    ActorSystemRefs.AccountManager.Tell(new SendBroadcastMessage(msg, friendId));
                    if (isReplyMsg) { UpdateReplyUI = "SentTextMessage"; }
                    isReplyMsg = false;
                    replyMsgToken = string.Empty;
                    return;
                case FriendType.BroadcastCast:
                    msg = new Landatro.CSuite.SharedClient.Messages.Message(Guid.NewGuid().ToString(), ActorSystemRefs.ActiveAccount, Friend.UserId,
                                                                             this.Text, this.MessageType, DateTimeOffset.UtcNow.UtcDateTime, Guid.NewGuid().ToString(),
                                                                             vaporTime, isReplyMsg, replyMsgToken, null, MessageStatus.Unsent);
                    break;
            }
            // Tell is asynchronous, so the actor may still be working when the reply fields are
            // cleared below. The message was built with their values, so it keeps the reply data.
            Actor.Tell(new SendMessage(msg));

            // UpdateReplyUI is raised only when the sent message was a reply. The reset of both
            // reply fields always runs.
            if (isReplyMsg) { UpdateReplyUI = "SentTextMessage"; }
            isReplyMsg = false;
            replyMsgToken = string.Empty;
        }
      
        #endregion

        #region Evaporate Time Changed

        private RelayCommand<int> setEvaporateTimeCommand;
        public RelayCommand<int> SetEvaporateTimeCommand
        {
            get => setEvaporateTimeCommand ?? (setEvaporateTimeCommand = new RelayCommand<int>((time) =>
            {
                ExecuteSetEvaporateTimeCommand(time);
            }));
        }

        /// <summary>
        /// The interval is written to the static SharedUtils.EvaporateIntervalTime before the Tell,
        /// because the actor receives only the bare command. Being static, the value is shared by
        /// every conversation instead of being kept per chat.
        /// </summary>
        private void ExecuteSetEvaporateTimeCommand(int time)
        {
            SharedUtils.EvaporateIntervalTime = time;

            Actor.Tell(ConversationViewActorCommands.SendEvaporateTime);
        }
        #endregion

        #region File Send Confirm
        private RelayCommand<int> fileSendConfirmCommand;
        public RelayCommand<int> FileSendConfirmCommand
        {
            get => fileSendConfirmCommand ?? (fileSendConfirmCommand = new RelayCommand<int>((evaporateTime) =>
            {
                ExecuteFileSendConfirmCommand(evaporateTime);
            }));
        }

        /// <summary>
        /// Opens the confirmation page with this view model and the chosen evaporate time as its
        /// parameters. No message is built here.
        /// </summary>
        private void ExecuteFileSendConfirmCommand(int evaporateTime)
        {
            ActorSystemRefs.Navigation.NavigateTo("FileSendConfirmationPage", new object[] { this, evaporateTime });
        }
        #endregion

        #region Send Image Message

        private RelayCommand sendImageMessageCommand;
        public RelayCommand SendImageMessageCommand
        {
            get => sendImageMessageCommand ?? (sendImageMessageCommand = new RelayCommand(
                () =>
                {
                    ExecuteSendImageMessageCommand();
                }));
        }

        /// <summary>
        /// The image, video, audio, file and contact commands carry no data to the actor. The
        /// public SendImageMessage, SendVideoMessage, SendAudioMessage and SendFileMessage methods
        /// further down are what turn a file path into an outgoing message.
        /// </summary>
        private void ExecuteSendImageMessageCommand()
        {
            Actor.Tell(ConversationViewActorCommands.SendImageMessage);
        }

        #endregion

        #region Send Video Message

        private RelayCommand sendVideoMessageCommand;
        public RelayCommand SendVideoMessageCommand
        {
            get => sendVideoMessageCommand ?? (sendVideoMessageCommand = new RelayCommand(
                () =>
                {
                    ExecuteSendVideoMessageCommand();
                }));
        }

        private void ExecuteSendVideoMessageCommand()
        {
            Actor.Tell(ConversationViewActorCommands.SendVideoMessage);
        }
        #endregion

        #region Send Audio Message

        private RelayCommand sendAudioMessageCommand;
        public RelayCommand SendAudioMessageCommand
        {
            get => sendAudioMessageCommand ?? (sendAudioMessageCommand = new RelayCommand(
                () =>
                {
                    ExecuteSendAudioMessageCommand();
                }));
        }

        private void ExecuteSendAudioMessageCommand()
        {
            Actor.Tell(ConversationViewActorCommands.SendAudioMessage);
        }
        #endregion

        #region Send File Message

        private RelayCommand sendFileMessageCommand;
        public RelayCommand SendFileMessageCommand
        {
            get => sendFileMessageCommand ?? (sendFileMessageCommand = new RelayCommand(
                () =>
                {
                    ExecuteSendFileMessageCommand();
                }));
        }

        private void ExecuteSendFileMessageCommand()
        {
            Actor.Tell(ConversationViewActorCommands.SendFileMessage);
        }
        #endregion

        #region Send Location Message
        private RelayCommand<int> loadLocationMessageCommand;
        public RelayCommand<int> LoadLocationMessageCommand
        {
            get => loadLocationMessageCommand ?? (loadLocationMessageCommand = new RelayCommand<int>((evaporateTime) =>
            {
                ExecuteLoadLocationMessageCommand(evaporateTime);
            }));
        }

        /// <summary>
        /// Opens the location page with this view model and the evaporate time. No location message
        /// is built here.
        /// </summary>
        private void ExecuteLoadLocationMessageCommand(int evaporateTime)
        {
            
            ActorSystemRefs.Navigation.NavigateTo("LocationPage", new object[] { this, evaporateTime });
            
        }
        #endregion

        #region Send Contact Message

        private RelayCommand sendContactMessageCommand;
        public RelayCommand SendContactMessageCommand
        {
            get => sendContactMessageCommand ?? (sendContactMessageCommand = new RelayCommand(
                () =>
                {
                    ExecuteSendContactMessageCommand();
                }));
        }

        private void ExecuteSendContactMessageCommand()
        {
            
            Actor.Tell(ConversationViewActorCommands.SendContactMessage);
            
        }

        #endregion

        #region File Tapped Event

        private RelayCommand<Message> fileTappedCommand;
        public RelayCommand<Message> FileTappedCommand
        {
            get => fileTappedCommand ?? (fileTappedCommand = new RelayCommand<Message>(
                (selectedMsg) =>
                {
                    ExecuteFileTappedCommand(selectedMsg);
                }));
        }

        /// <summary>
        /// The tapped message is stored in selectedMessage before the Tell, so it is in place when
        /// the actor handles OpenFileFullView.
        /// </summary>
        private void ExecuteFileTappedCommand(Message selectedMsg)
        {
            selectedMessage = selectedMsg;
            Actor.Tell(ConversationViewActorCommands.OpenFileFullView);

        }
        #endregion

        #region Delete Message Event

        private RelayCommand<List<Message>> deleteMsgsCommand;
        public RelayCommand<List<Message>> DeleteMsgsCommand
        {
            get => deleteMsgsCommand ?? (deleteMsgsCommand = new RelayCommand<List<Message>>(
                (deletemsgs) =>
                {
                    ExecutedeleteMsgsCommand(deletemsgs);
                }));
        }

        /// <summary>
        /// A null list is ignored. Each message is cloned, and the actor receives a new list of
        /// clones instead of the caller's list or the Realm-bound objects in it.
        /// </summary>
        private void ExecutedeleteMsgsCommand(List<Message> deleteMsgs)
        {
            if (deleteMsgs != null)
            {
                List<Message> tempmsgs = new List<Message>();
                foreach (var message in deleteMsgs)
                {
                    tempmsgs.Add(message.Clone());
                }
                Actor.Tell(tempmsgs);
            }
        }
        #endregion

        #region Delete Message for All Event

        private RelayCommand<List<Message>> deleteMsgsforallCommand;
        public RelayCommand<List<Message>> DeleteMsgsForAllCommand
        {
            get => deleteMsgsforallCommand ?? (deleteMsgsforallCommand = new RelayCommand<List<Message>>(
                (deletemsgs) =>
                {
                    ExecutedeleteMsgsCommand(deletemsgs);
                }));
        }

        private void ExecuteDeleteMsgesForAllCommand(List<Message> deleteMsgs)
        {
            if (deleteMsgs != null)
            {
                List<Message> tempmsgs = new List<Message>();
                foreach (var message in deleteMsgs)
                {
                    tempmsgs.Add(message.Clone());
                }
                Actor.Tell(tempmsgs);
            }
        }

        #endregion

        #region GoToContactInfoPageCommand

        private bool isContactInfo;

        /// <summary>
        /// Uses the expression-based Set overload, so the name it raises comes from the lambda and
        /// stays in step with the property.
        /// </summary>
        public bool IsContactInfo
        {
            get => isContactInfo;
            set
            {
                Set(() => IsContactInfo, ref isContactInfo, value);
            }
        }

        private RelayCommand<string> goToContactInfoPageCommand;
        public RelayCommand<string> GoToContactInfoPageCommand
        {
            get => goToContactInfoPageCommand ?? (goToContactInfoPageCommand = new RelayCommand<string>(
                (userId) =>
                {
                    ExecuteGoToContactInfoPageCommand(userId);
                }));
        }

        /// <summary>
        /// This command has no IsBusy check, unlike the group info command, so each call navigates.
        /// IsContactInfo is set to true before the contact page opens with the user id as its only
        /// parameter.
        /// </summary>
        private void ExecuteGoToContactInfoPageCommand(string userId)
        {
            using (BusyContext())
            {
                IsContactInfo = true;
                ActorSystemRefs.Navigation.NavigateTo("ContactInfoPage", new object[] { userId }); 
            }
        }
        #endregion

        #region GoToGroupInfoPageCommand

        private RelayCommand<SelectionMode> goToGroupInfoPageCommand;
        public RelayCommand<SelectionMode> GoToGroupInfoPageCommand
        {
            get => goToGroupInfoPageCommand ?? (goToGroupInfoPageCommand = new RelayCommand<SelectionMode>(
                (mode) =>
                {
                    ExecuteGoToGroupInfoPageCommand(mode);
                }));
        }

        /// <summary>
        /// Navigates only when FriendId is set, passing the id and the selection mode to the group
        /// info page. CanProgress becomes true after the navigation request.
        /// </summary>
        private void ExecuteGoToGroupInfoPageCommand(SelectionMode mode)
        {
            if (IsBusy)
                return;

            using (BusyContext())
            {
                if (!string.IsNullOrEmpty(FriendId))
                {
                    ActorSystemRefs.Navigation.NavigateTo("GroupInfoPage", new object[]{ FriendId, mode});
                    this.CanProgress = true;
                }
            }
        }
        #endregion

        #region MessagestoNotes Forward

        private RelayCommand<NoteItem> msgToNotesCommand;
        public RelayCommand<NoteItem> MessagestoNotesForwardCommand
        {
            get => msgToNotesCommand ?? (msgToNotesCommand = new RelayCommand<NoteItem>(
                (noteItem) =>
                {
                    NoteForwardMsgsCommand(noteItem);
                }));
        }

        /// <summary>
        /// The note goes to AccountManager as an Add with an empty third argument. ErrorMessage
        /// then carries the status token "Savednoteitem", so that property serves as a general
        /// status channel and not only for errors.
        /// </summary>
        private void NoteForwardMsgsCommand(NoteItem noteItem)
        {
            ActorSystemRefs.AccountManager.Tell(new SaveNoteItem(noteItem, NoteActionType.Add, ""));
            ErrorMessage = "Savednoteitem";
        }
        #endregion

        #region Error Message
        /// <summary>
        /// Assignments go through Set, so the same token twice in a row raises only once. A view
        /// that reacts to each status sees a repeated token only after a different value has been
        /// set in between.
        /// </summary>
        public string ErrorMessage { get => errorMessage; set => Set(DisplayErrorMessage, ref errorMessage, value); }
        #endregion

        private string errorMessage;
        /// <summary>
        /// Set by InfoMsgActionCommand before the actor is told GroupMesageStatus.
        /// </summary>
        private string infoMessageToken;
        /// <summary>
        /// Info MessageToken
        /// </summary>
        public string InfoMessageToken { get => infoMessageToken; set => Set(() => InfoMessageToken, ref infoMessageToken, value);}


        #region Remove Dirty Messages Event

        private RelayCommand removeDirtyMessagesCommand;
        public RelayCommand RemoveDirtyMessagesCommand
        {
            get => removeDirtyMessagesCommand ?? (removeDirtyMessagesCommand = new RelayCommand(() =>
                {
                    ExecuteRemoveDirtyMessagesCommand();
                }));
        }

        /// <summary>
        /// The actor receives only the RemoveDirtyMessages command. It decides which messages count
        /// as dirty.
        /// </summary>
        private void ExecuteRemoveDirtyMessagesCommand()
        {
            Actor.Tell(ConversationViewActorCommands.RemoveDirtyMessages);
        }
        #endregion

        #region File Retry Command

        private RelayCommand<Message> fileRetryCommand;
        public RelayCommand<Message> FileRetryCommand
        {
            get => fileRetryCommand ?? (fileRetryCommand = new RelayCommand<Message>(
                (message) =>
                {
                    ExecuteFileRetryCommand(message);
                }));
        }

        /// <summary>
        /// The flag tells the actor which direction the failed transfer went: true when the
        /// message's sender is the active account, false when the message came from someone else.
        /// Only the message token and that flag are sent. message must be non-null.
        /// </summary>
        private void ExecuteFileRetryCommand(Message message)
        {
            using (BusyContext())
            {
                if (message.Sender == ActorSystemRefs.ActiveAccount)
                {
                    Actor.Tell(new FileRetry(message.MessageToken, true));
                }
                else
                {
                    Actor.Tell(new FileRetry(message.MessageToken, false));
                }
            }
        }
        #endregion

        #region Send File Track Info
        private RelayCommand<string[]> sendFileTrackInfoCommand;
        public RelayCommand<string[]> SendFileTrackInfoCommand
        {
            get => sendFileTrackInfoCommand ?? (sendFileTrackInfoCommand = new RelayCommand<string[]>(
                (data) =>
                {
                    ExecutesendFileTrackInfoCommandCommand(data);
                }));
        }

        /// <summary>
        /// The track data is stored first, because the actor gets only the SendFileTrack command.
        /// </summary>
        private void ExecutesendFileTrackInfoCommandCommand(string[] data)
        {
            FileTrackData = data;
            Actor.Tell(ConversationViewActorCommands.SendFileTrack);
        }
        #endregion

        /// <summary>
        /// Prepares one outgoing image from a local path. It registers the file for upload with
        /// SharedUtils.CreateSendFileItem, builds an ImageMessage in the FileWaitingToUpload state
        /// with the given evaporate interval and the current reply data, serializes it and tells
        /// the actor. Three fresh GUIDs serve as the message token, the upload token and the track
        /// id.
        /// </summary>
        public void SendImageMessage(string filePath, byte[] imageThumbnail, Resolution imageResolution,
                                        MessageType type, int evaporateInterval, string groupId = "")
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            // Image size comes from SharedUtils.GetFileSize. The other send paths ask fileInfo
            // instead.
            int fileSize = SharedUtils.GetFileSize(filePath);

            string messageToken = Guid.NewGuid().ToString();
            string uploadToken = Guid.NewGuid().ToString();
            string trackId = Guid.NewGuid().ToString();
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

            // messageToken is passed first and trackId last, matching the order used for the
            // ImageMessage below. The upload entry and the message therefore carry the same tokens
            // in the same roles.
            SharedUtils.CreateSendFileItem(filePath, messageToken, uploadToken, Friend.UserId, type, fileSize, imageThumbnail, trackId);

            var imageMessage = new ImageMessage(messageToken, DateTime.UtcNow, Friend.UserId, ActorSystemRefs.ActiveAccount,
                accountSettings.DisplayName, Friend.DisplayName, fileName, uploadToken, extension, fileSize, imageThumbnail, this.resolution,
                 MessageStatus.FileWaitingToUpload, type, trackId, 0, evaporateInterval, this.isReplyMsg, this.replyMsgToken, groupId);
            // The constructor received the shared resolution field, which may still hold a value
            // from an earlier video send. Resolution is then set to imageResolution, so the
            // image's own size is on the message when Serialize runs.
            imageMessage.Resolution = imageResolution;
            var serializedMessage = imageMessage.Serialize();
            Actor.Tell(new SendMessage(serializedMessage));

            if (isReplyMsg) { UpdateReplyUI = "SentImageMessage"; }
            isReplyMsg = false;
            replyMsgToken = string.Empty;
        }

        /// <summary>
        /// Reads duration, size and resolution from fileInfo. Here trackId is passed first and
        /// messageToken last to both CreateSendFileItem and the VideoMessage constructor, so the
        /// upload entry and the message still line up with each other. The recipient is looked up
        /// again in Realm by FriendId rather than taken from Friend, and a null result makes the
        /// user.UserId read throw.
        /// </summary>
        public void SendVideoMessage(string filePath, byte[] videoThumbnail, MessageType type, int evaporateTime, string groupId = "")
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            int duration = fileInfo.GetMediaFileDuration(filePath);
            int fileSize = fileInfo.GetFileSize(filePath);
            string messageToken = Guid.NewGuid().ToString();

            // Writes the shared resolution field, the backing store of Resolution, without raising
            // a change. Later audio sends and forwards pass this same field into their messages.
            resolution = fileInfo.GetVideoResolution(filePath);

            string trackId = Guid.NewGuid().ToString();
            string uploadToken = Guid.NewGuid().ToString();
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

            SharedUtils.CreateSendFileItem(filePath, trackId, uploadToken, FriendId, type, fileSize, videoThumbnail, messageToken);

            var user = RealmDatabase.GetFriend(FriendId, ActorSystemRefs.ActiveAccount);

            var videoMessage = new VideoMessage(trackId, DateTime.UtcNow, user.UserId,
                ActorSystemRefs.ActiveAccount, accountSettings.DisplayName, user.DisplayName,
                fileName, uploadToken, extension, duration, fileSize, videoThumbnail, resolution,
                MessageStatus.FileWaitingToUpload, type, messageToken, evaporateTime, this.isReplyMsg, this.replyMsgToken, groupId);
            videoMessage.Resolution = resolution;
            var serializedMessage = videoMessage.Serialize();
            Actor.Tell(new SendMessage(serializedMessage));

            if (isReplyMsg) { UpdateReplyUI = "SentVideoMessage"; }
            isReplyMsg = false;
            replyMsgToken = string.Empty;
        }

        /// <summary>
        /// Same flow as video, but without a thumbnail or a resolution lookup. Size and duration
        /// come from fileInfo, and trackId leads while messageToken trails in both
        /// CreateSendFileItem and AudioMessage. The resolution passed in is whatever an earlier
        /// send left in the shared field.
        /// </summary>
        public void SendAudioMessage(string filePath, MessageType type, int evaporateTime, string groupId = "")
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            int duration = fileInfo.GetMediaFileDuration(filePath); ;
            int fileSize = fileInfo.GetFileSize(filePath);
            string messageToken = Guid.NewGuid().ToString();
            string trackId = Guid.NewGuid().ToString();
            string uploadToken = Guid.NewGuid().ToString();
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

            SharedUtils.CreateSendFileItem(filePath, trackId, uploadToken, Friend.UserId, type, fileSize, null, messageToken);

            var audioMessage = new AudioMessage(trackId, DateTime.UtcNow, Friend.UserId, ActorSystemRefs.ActiveAccount,
                accountSettings.DisplayName, Friend.DisplayName, fileName, uploadToken, extension, duration, fileSize,
                null, resolution, MessageStatus.FileWaitingToUpload, type, messageToken, evaporateTime,
                this.isReplyMsg, this.replyMsgToken, groupId);
            var serializedMessage = audioMessage.Serialize();
            Actor.Tell(new SendMessage(serializedMessage));

            if (isReplyMsg) { UpdateReplyUI = "SentAudioMessage"; }
            isReplyMsg = false;
            replyMsgToken = string.Empty;
        }

        /// <summary>
        /// Follows the image ordering, with messageToken first and trackId last in both the upload
        /// entry and the FileMessage. No thumbnail is registered for upload, and the message uses
        /// the recipient and names from Friend.
        /// </summary>
        public void SendFileMessage(string filePath, MessageType type, int evaporateTime, string groupId = "")
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            int fileSize = fileInfo.GetFileSize(filePath);
            string messageToken = Guid.NewGuid().ToString();
            string uploadToken = Guid.NewGuid().ToString();
            string trackId = Guid.NewGuid().ToString();
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

            SharedUtils.CreateSendFileItem(filePath, messageToken, uploadToken, Friend.UserId, type, fileSize, null, trackId);


            var fileMessage = new FileMessage(messageToken, DateTime.UtcNow, Friend.UserId, ActorSystemRefs.ActiveAccount,
                accountSettings.DisplayName, Friend.DisplayName, fileName, uploadToken, extension, fileSize, 0,
                MessageStatus.FileWaitingToUpload, type, trackId, null, evaporateTime, this.isReplyMsg, this.replyMsgToken, groupId);
            var serializedMessage = fileMessage.Serialize();
            Actor.Tell(new SendMessage(serializedMessage));

            if (isReplyMsg) { UpdateReplyUI = "SentFileMessage"; }
            isReplyMsg = false;
            replyMsgToken = string.Empty;
        }

        #region Make Voice Call

        private RelayCommand<string> makeCallCommand;
        public RelayCommand<string> MakeCallCommand
        {
            get => makeCallCommand ?? (makeCallCommand = new RelayCommand<string>(
                (friendId) =>
                {
                    ExecuteMakeCallCommand(friendId);
                }));
        }

        /// <summary>
        /// Calls only a friend found in Realm for the active account. The dialing page opens
        /// modally before the call request goes to VoipCallManagerActor, and both receive the same
        /// fresh callUnqiueKey. Any exception from the lookup, the navigation or the Tell is caught
        /// and dropped, so the caller sees nothing.
        /// </summary>
        private void ExecuteMakeCallCommand(string friendId)
        {
            try
            {
                var friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
                if (friend != null)
                {
                    var callUnqiueKey = Guid.NewGuid().ToString();
                    ActorSystemRefs.Navigation.NavigateTo("DialingPage", new object[] {
                    new List<string> {friendId}, friend.DisplayName, callUnqiueKey, VoiceCallType.OneOnOne}, NavigationType.Modally);

                    ActorSystemRefs.VoipCallManagerActor.Tell(new MakeCall(new List<string> { friendId }, friend.DisplayName, false,
                                                            VoiceCallType.OneOnOne, friend.DialingNumber, "", callUnqiueKey,
                                                            ActorSystemRefs.ActiveAccount, ""));
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Trailing commas are removed from the display names, so "A,B," becomes "A,B", and null or
        /// empty gives an empty string. The dialing page opens with ClearStack navigation. The call
        /// request then goes out with a fresh call key and a fresh conference id, and the trimmed
        /// names fill both the display-name slot and a later argument.
        /// </summary>
        public void ExecuteConferenceCall(List<string> conferenceMembers, string conferneceDisplayNames)
        {
            try
            {
                string members = string.Empty;
                if (!string.IsNullOrEmpty(conferneceDisplayNames))
                {
                    members = conferneceDisplayNames.TrimEnd(',');
                }

                var callUnqiueKey = Guid.NewGuid().ToString();
                var conferenceID = Guid.NewGuid().ToString();
                ActorSystemRefs.Navigation.NavigateTo("DialingPage", new object[] {
                    conferenceMembers, members, callUnqiueKey, VoiceCallType.Conference}, NavigationType.ClearStack);

                AccountSettings userAccSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                // The caller's own VoiceUserId becomes the dialing number, with every 'e' replaced
                // by 'c' when it is non-empty. A null or empty id is passed on unchanged.
                var dialingNumber = userAccSettings.VoiceUserId;
                if (!string.IsNullOrEmpty(dialingNumber))
                {
                    dialingNumber = dialingNumber.Replace('e', 'c');
                }

                ActorSystemRefs.VoipCallManagerActor.Tell(new MakeCall(conferenceMembers, members, false,
                                                            VoiceCallType.Conference, dialingNumber, members, callUnqiueKey,
                                                        ActorSystemRefs.ActiveAccount, conferenceID));
            }
            catch (Exception)
            {
                
            }

        }

        #endregion

        #region conference call
        private RelayCommand<string> _conferenceCallInGroupContactsSelectionViewCommand;

        public RelayCommand<string> ConferenceCallInGroupContactsSelectionViewCommand
        {
            get
            {
                return _conferenceCallInGroupContactsSelectionViewCommand
                    ?? (_conferenceCallInGroupContactsSelectionViewCommand = new RelayCommand<string>(
                    groupId =>
                    {
                        ExcuteConferenceCallInGroupContactsSelectionViewCommand(groupId);
                    }));
            }
        }

        /// <summary>
        /// Passes the actor, the ConferenceCallInGroup mode and a fresh member list to the friends
        /// page. GetGroupMembers reads Realm synchronously before the page opens.
        /// </summary>
        private void ExcuteConferenceCallInGroupContactsSelectionViewCommand(string groupId)
        {
            ActorSystemRefs.Navigation.NavigateTo("FriendsPage", new object[] { Actor, SelectionMode.ConferenceCallInGroup, GetGroupMembers(groupId) });
        }
        #endregion

        #region Share Contact Details
        private RelayCommand<object[]> sharecontactdetails;

        public RelayCommand<object[]> ShareContactDetailsCommand
        {
            get => sharecontactdetails ?? (sharecontactdetails = new RelayCommand<object[]>((contactdetails) =>
          {
              ExecuteShareContactDetailsCommand(contactdetails);
          }));
        }

        /// <summary>
        /// The contact details array is passed through unchanged as the navigation parameters.
        /// </summary>
        private void ExecuteShareContactDetailsCommand(object[] contactdetails)
        {
            ActorSystemRefs.Navigation.NavigateTo("ContactSharePage", contactdetails);
        }
        #endregion

        #region SelectFriends Command

        private RelayCommand<SelectionMode> selectFriendsCommand;
        public RelayCommand<SelectionMode> SelectFriendsCommand
        {
            get => selectFriendsCommand ?? (selectFriendsCommand = new RelayCommand<SelectionMode>((mode) =>
            {
                ExecuteSelectFriendsCommand(mode);
            }));
        }

        /// <summary>
        /// Uses the same IsBusy guard as the load commands. The selection mode is wrapped in a
        /// SelectFriendsCommand message for the actor.
        /// </summary>
        private void ExecuteSelectFriendsCommand(SelectionMode mode)
        {
            if (IsBusy)
                return;

            using (BusyContext())
            {
                Actor.Tell(new SelectFriendsCommand(mode));
            }
        }

        #endregion

        #region Tag Message Command

        private RelayCommand<List<Message>> tagMsgssActionCommand;
        public RelayCommand<List<Message>> TagMsgssActionCommand
        {
            get => tagMsgssActionCommand ?? (tagMsgssActionCommand = new RelayCommand<List<Message>>(
                (msgs) =>
                {
                    ExecuteTagMsgssActionCommand(msgs);
                }));
        }

        /// <summary>
        /// Like delete, this gives the actor clones of the messages. There is no null check, so
        /// msgs must be non-null or the foreach throws.
        /// </summary>
        private void ExecuteTagMsgssActionCommand(List<Message> msgs)
        {
            List<Message> tempmsgs = new List<Message>();
            foreach (var message in msgs)
            {
                tempmsgs.Add(message.Clone());
            }
            Actor.Tell(tempmsgs);
        }

        #endregion

        #region Info Message Command

        private RelayCommand<string> infoMsgsActionCommand;
        public RelayCommand<string> InfoMsgActionCommand
        {
            get => infoMsgsActionCommand ?? (infoMsgsActionCommand = new RelayCommand<string>(
                (msgToken) =>
                {
                    ExecuteInfoMsgActionCommand(msgToken);
                }));
        }

        /// <summary>
        /// The token is stored in InfoMessageToken before the actor is told GroupMesageStatus.
        /// </summary>
        private void ExecuteInfoMsgActionCommand(string msgToken)
        {
            InfoMessageToken = msgToken;
            Actor.Tell(ConversationViewActorCommands.GroupMesageStatus);
        }

        #endregion

        #region Execute Message Forward
        /// <summary>
        /// Shows "Sending Messages..." through ErrorMessage only when there is more than one
        /// recipient, then forwards the current selection. An exception partway through is caught
        /// and dropped. Messages already sent stay sent, and the selection is not cleared, because
        /// clearing happens at the end of ForwardMessage.
        /// </summary>
        public void ExecuteMessageForwad(SelectedFriends selectedFriends)
        {
            try
            {
                if (selectedFriends.Items.Count() > 1)
                {
                    ErrorMessage = "Sending Messages...";
                }
                ForwardMessage(SelectedMessagesList, selectedFriends.Items, false);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Message Forward from Selected friends
        /// </summary>
        /// <param name="msgslist"></param>
        /// <param name="recipients"></param>
        public void ForwardMessage(List<Message> msgslist, List<SelectedFriendInfo> recipients, bool isEvaporateType = false)
        {

            // Sends every message in msgslist to every recipient, building one new message per
            // pair with its own fresh message token. For example, 2 messages to 3 recipients make
            // 6 sends. Forwards always use evaporate time 0 and keep the source TrackId.
            // AccountSettings is read once for the whole run.
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            foreach (var msgs in msgslist)
            {
                // Iterates a copy of recipients made by ToList.
                foreach (var selectedContact in recipients.ToList())
                {
                    var friendId = selectedContact.FriendId;
                    var friendType = selectedContact.Type;
                    var messageToken = Guid.NewGuid().ToString();
                    var fileName = string.Empty;
                    FileMessage fileMessage = null;
                    Landatro.CSuite.SharedClient.Messages.Message serializedMessage = null;

                    // A group chat's message forwards as the same kind from a one-to-one chat.
                    switch (msgs.Type & ~MessageType.GroupChat)
                    {
                        case MessageType.Text:
                        case MessageType.TextReadNotification:
                        case MessageType.TextReceivedNotification:
                        case MessageType.TextExpiredNotification:
                        case MessageType.TextExpiredNotificationAck:
                            // Text to a user is created here and sent after the switch. Broadcast
                            // text goes to AccountManager already marked Sent. Group text is told
                            // to the actor inside the switch, with the group id set. For any other
                            // recipient type serializedMessage stays null, and only the User check
                            // below leads to a further Tell.
                            switch (friendType)
                            {
                                case FriendType.User:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                                    msgs.Text, MessageType.Text, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                                    0, isReplyMsg, replyMsgToken, null, MessageStatus.Unsent);
                                    break;
                                case FriendType.Broadcast:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                                    msgs.Text, MessageType.TextForBroadcast, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                                   0, isReplyMsg, replyMsgToken, null, MessageStatus.Sent);
                                    ActorSystemRefs.AccountManager.Tell(new SendBroadcastMessage(serializedMessage, friendId));
                                    break;
                                case FriendType.Group:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                                   msgs.Text, MessageType.GroupText, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                                  0, isReplyMsg, replyMsgToken, friendId, MessageStatus.Unsent);
                                    Actor.Tell(new SendMessage(serializedMessage));
                                    break;
                                default:
                                    break;
                            }
                            // Only User text is sent here, because the broadcast and group cases
                            // already sent their messages inside the switch.
                            if (friendType == FriendType.User)
                            {
                                Actor.Tell(new SendMessage(serializedMessage));
                            }

                            break;
                        case MessageType.Image:
                        case MessageType.ImageReceivedNotification:
                        case MessageType.ImageReadNotification:
                        case MessageType.ImageExpiredNotification:
                        case MessageType.ImageExpiredNotificationAck:

                            // The image's metadata, including its thumbnail, is read as JSON from
                            // the source message's Text. Text that is not valid JSON makes
                            // DeserializeObject throw, and ExecuteMessageForwad catches that.
                            ImageMessageInfo imgMessageInfo1 = JsonConvert.DeserializeObject<ImageMessageInfo>(msgs.Text);

                            MessageType imgMessagetype = MessageType.Image;
                            var imgTo = string.Empty;
                            var imguploadToken = Guid.NewGuid().ToString();

                            fileMessage = new FileMessage(msgs);
                            // CreateUserFolder picks a new GUID-named path in the recipient's chat
                            // folder and makes sure that folder and its directory record exist.
                            fileName = CreateUserFolder(accountSettings, friendId, fileMessage);

                            // The recipient type picks the outgoing type and target. A user gets
                            // plain Image with an empty target, a broadcast gets ImageForBroadcast
                            // and a group gets GroupImage, both targeting friendId. Any other type
                            // keeps Image with an empty target.
                            switch (friendType)
                            {
                                case FriendType.User:
                                    imgMessagetype = MessageType.Image;
                                    imgTo = string.Empty;
                                    break;
                                case FriendType.Broadcast:
                                    imgMessagetype = MessageType.ImageForBroadcast;
                                    imgTo = friendId;
                                    break;
                                case FriendType.Group:
                                    imgMessagetype = MessageType.GroupImage;
                                    imgTo = friendId;
                                    break;
                            }

                            // The source file is copied to the new path before the upload is
                            // registered, so every forward uploads its own copy. When the source
                            // path is empty, this recipient gets nothing for this message.
                            // File.Copy without overwrite throws if the target exists, and the
                            // GUID file name keeps targets distinct.
                            string imgfrmFilePath3 = SharedUtils.GetFileAbsolutePath(msgs, ActorSystemRefs.ActiveAccount);
                            if (!string.IsNullOrEmpty(imgfrmFilePath3))
                            {
                                File.Copy(imgfrmFilePath3, fileName);
                                SharedUtils.CreateSendFileItem(fileName, messageToken, imguploadToken, friendId, fileMessage.Type, fileMessage.FileSize, imgMessageInfo1.Thumbnail, fileMessage.TrackId);

                                // Built from the source's file name, extension, size and track id
                                // together with the new message and upload tokens. Status is
                                // FileWaitingToUpload and evaporate time is 0.
                                var imageMessage = new ImageMessage(messageToken, DateTime.UtcNow, friendId, ActorSystemRefs.ActiveAccount,
                                accountSettings.DisplayName, Friend.DisplayName, fileMessage.FileName, imguploadToken, fileMessage.Extension, fileMessage.FileSize, imgMessageInfo1.Thumbnail, this.resolution,
                                 MessageStatus.FileWaitingToUpload, imgMessagetype, fileMessage.TrackId, 0, 0, this.isReplyMsg, this.replyMsgToken, imgTo);

                                // Resolution is read back from the source message, replacing the
                                // shared field that was passed to the constructor.
                                imageMessage.Resolution = new ImageMessage(msgs).Resolution;
                                serializedMessage = imageMessage.Serialize();
                                Actor.Tell(new SendMessage(serializedMessage));
                            }
                            break;
                        case MessageType.Video:
                        case MessageType.VideoReadNotification:
                        case MessageType.VideoReceivedNotification:
                        case MessageType.VideoExpiredNotification:
                        case MessageType.VideoExpiredNotificationAck:

                            // As with images, the metadata comes from the source Text as JSON. Its
                            // size and thumbnail are the values used in the upload entry below.
                            VideoMessageInfo videoMessageInfo1 = JsonConvert.DeserializeObject<VideoMessageInfo>(msgs.Text);

                            MessageType videoMsgtype = MessageType.Video;
                            var videoTo = string.Empty;
                            var videouploadToken = Guid.NewGuid().ToString();

                            fileMessage = new FileMessage(msgs);
                            fileName = CreateUserFolder(accountSettings, friendId, fileMessage);

                            switch (friendType)
                            {
                                case FriendType.User:
                                    videoMsgtype = MessageType.Video;
                                    videoTo = string.Empty;
                                    break;
                                case FriendType.Broadcast:
                                    videoMsgtype = MessageType.VideoForBroadcast;
                                    videoTo = friendId;
                                    break;
                                case FriendType.Group:
                                    videoMsgtype = MessageType.GroupVideo;
                                    videoTo = friendId;
                                    break;
                            }

                            string vidfrmFilePath2 = SharedUtils.GetFileAbsolutePath(msgs, ActorSystemRefs.ActiveAccount);

                            if (!string.IsNullOrEmpty(vidfrmFilePath2))
                            {
                                File.Copy(vidfrmFilePath2, fileName);
                                // Unlike the image case, the registered size comes from the JSON
                                // info rather than from the FileMessage wrapper, and the outgoing
                                // video type is used.
                                SharedUtils.CreateSendFileItem(fileName, messageToken, videouploadToken, friendId, videoMsgtype, videoMessageInfo1.Size, videoMessageInfo1.Thumbnail, fileMessage.TrackId);
                                var videoMessage = new VideoMessage(messageToken, DateTime.UtcNow, friendId, ActorSystemRefs.ActiveAccount, accountSettings.DisplayName, Friend.DisplayName,
                                            fileMessage.FileName, videouploadToken, fileMessage.Extension, fileMessage.Duration, fileMessage.FileSize, videoMessageInfo1.Thumbnail,
                                            this.resolution, MessageStatus.FileWaitingToUpload, videoMsgtype,
                                            fileMessage.TrackId, 0, this.isReplyMsg, this.replyMsgToken, videoTo);
                                // Resolution and duration are both taken from the source message,
                                // overriding what the constructor received.
                                videoMessage.Resolution = new VideoMessage(msgs).Resolution;
                                videoMessage.Duration = new VideoMessage(msgs).Duration;
                                serializedMessage = videoMessage.Serialize();
                                Actor.Tell(new SendMessage(serializedMessage));
                            }
                            break;
                        case MessageType.Audio:
                        case MessageType.AudioReadNotification:
                        case MessageType.AudioReceivedNotification:
                        case MessageType.AudioExpiredNotification:
                        case MessageType.AudioExpiredNotificationAck:

                            // Audio reads no JSON metadata. Size comes from the FileMessage
                            // wrapper of the source, and duration is set from an AudioMessage view
                            // of it after construction.
                            MessageType audioMsgtype = MessageType.Audio;
                            var audioTo = string.Empty;
                            var audiouploadToken = Guid.NewGuid().ToString();

                            fileMessage = new FileMessage(msgs);
                            fileName = CreateUserFolder(accountSettings, friendId, fileMessage);

                            switch (friendType)
                            {
                                case FriendType.User:
                                    audioMsgtype = MessageType.Audio;
                                    audioTo = string.Empty;
                                    break;
                                case FriendType.Broadcast:
                                    audioMsgtype = MessageType.AudioForBroadcast;
                                    audioTo = friendId;
                                    break;
                                case FriendType.Group:
                                    audioMsgtype = MessageType.GroupAudio;
                                    audioTo = friendId;
                                    break;
                            }

                            string audfrmFilePath1 = SharedUtils.GetFileAbsolutePath(msgs, ActorSystemRefs.ActiveAccount);
                            if (!string.IsNullOrEmpty(audfrmFilePath1))
                            {
                                File.Copy(audfrmFilePath1, fileName);
                                // No thumbnail is registered for audio uploads.
                                SharedUtils.CreateSendFileItem(fileName, messageToken, audiouploadToken, friendId, audioMsgtype, fileMessage.FileSize, null, fileMessage.TrackId);
                                var audioMessage = new AudioMessage(messageToken, DateTime.UtcNow, friendId, ActorSystemRefs.ActiveAccount, accountSettings.DisplayName, Friend.DisplayName,
                                            fileMessage.FileName, audiouploadToken, fileMessage.Extension, fileMessage.Duration, fileMessage.FileSize, null, resolution,
                                            MessageStatus.FileWaitingToUpload, audioMsgtype, fileMessage.TrackId, 0, this.isReplyMsg, this.replyMsgToken, audioTo);
                                audioMessage.Duration = new AudioMessage(msgs).Duration;
                                serializedMessage = audioMessage.Serialize();
                                Actor.Tell(new SendMessage(serializedMessage));
                            }
                            break;
                        case MessageType.File:
                        case MessageType.FileExpiredNotification:
                        case MessageType.FileExpiredNotificationAck:

                            // Plain files use the same copy-register-build sequence with no
                            // thumbnail, duration or resolution. The type and target are chosen
                            // the same way as for images.
                            MessageType fileMsgtype = MessageType.File;
                            var fileTo = string.Empty;
                            var fileuploadToken = Guid.NewGuid().ToString();

                            fileMessage = new FileMessage(msgs);
                            fileName = CreateUserFolder(accountSettings, friendId, fileMessage);

                            switch (friendType)
                            {
                                case FriendType.User:
                                    fileMsgtype = MessageType.File;
                                    fileTo = string.Empty;
                                    break;
                                case FriendType.Broadcast:
                                    fileMsgtype = MessageType.FileForBroadcast;
                                    fileTo = friendId;
                                    break;
                                case FriendType.Group:
                                    fileMsgtype = MessageType.GroupFile;
                                    fileTo = friendId;
                                    break;
                            }

                            string filefrmFilePath = SharedUtils.GetFileAbsolutePath(msgs, ActorSystemRefs.ActiveAccount);

                            if (!string.IsNullOrEmpty(filefrmFilePath))
                            {
                                File.Copy(filefrmFilePath, fileName);
                                SharedUtils.CreateSendFileItem(fileName, messageToken, fileuploadToken, friendId, fileMsgtype, fileMessage.FileSize, null, fileMessage.TrackId);
                                // Evaporate time is 0 and the reply data is the current state. The
                                // recipient display name is taken from this conversation's Friend.
                                var file = new FileMessage(messageToken, DateTime.UtcNow, friendId, ActorSystemRefs.ActiveAccount, accountSettings.DisplayName, Friend.DisplayName,
                                            fileMessage.FileName, fileuploadToken, fileMessage.Extension, fileMessage.FileSize, 0,
                                            MessageStatus.FileWaitingToUpload, fileMsgtype, fileMessage.TrackId, null, 0, this.isReplyMsg, this.replyMsgToken, fileTo);
                                serializedMessage = file.Serialize();
                                Actor.Tell(new SendMessage(serializedMessage));

                            }
                            break;
                        case MessageType.Location:
                        case MessageType.LocationReadNotification:
                        case MessageType.LocationReceivedNotification:
                        case MessageType.LocationExpiredNotification:
                        case MessageType.LocationExpiredNotificationAck:
                            // Location and contact forwards copy the source Text as it is. For
                            // users and groups they go out as non-replies with no extra id. The
                            // broadcast form carries the current reply state and friendId as its
                            // last id. In every case the message goes to the view actor, not to
                            // AccountManager.
                            switch (friendType)
                            {
                                case FriendType.User:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                msgs.Text, MessageType.Location, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                0, false, null, null, MessageStatus.Unsent);
                                    break;
                                case FriendType.Broadcast:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                msgs.Text, MessageType.LocationForBroadcast, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                0, isReplyMsg, replyMsgToken, friendId, MessageStatus.Unsent);
                                    break;
                                case FriendType.Group:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                msgs.Text, MessageType.GroupLocation, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                0, false, null, null, MessageStatus.Unsent);
                                    break;
                                default:
                                    break;
                            }
                            Actor.Tell(new SendMessage(serializedMessage));
                            break;
                        case MessageType.Contact:
                        case MessageType.ContactReadNotification:
                        case MessageType.ContactReceivedNotification:
                        case MessageType.ContactExpiredNotification:
                        case MessageType.ContactExpiredNotificationAck:
                            // Same shape as the location case, using the Contact,
                            // ContactForBroadcast and GroupContact types.
                            switch (friendType)
                            {
                                case FriendType.User:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                                    msgs.Text, MessageType.Contact, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                                    0, false, null, null, MessageStatus.Unsent);
                                    break;
                                case FriendType.Broadcast:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                                    msgs.Text, MessageType.ContactForBroadcast, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                                   0, isReplyMsg, replyMsgToken, friendId, MessageStatus.Unsent);
                                    break;
                                case FriendType.Group:
                                    serializedMessage = new Landatro.CSuite.SharedClient.Messages.Message(messageToken, ActorSystemRefs.ActiveAccount, friendId,
                                                                                   msgs.Text, MessageType.GroupContact, DateTimeOffset.UtcNow.UtcDateTime, msgs.TrackId,
                                                                                  0, false, null, null, MessageStatus.Unsent);
                                    break;
                                default:
                                    break;
                            }
                            Actor.Tell(new SendMessage(serializedMessage));
                            break;
                        default:
                            break;
                    }
                }
            }
            // Both lists are cleared after all sends. When this is called from
            // ExecuteMessageForwad, msgslist is SelectedMessagesList itself, so the same list is
            // cleared twice.
            SelectedMessagesList.Clear();
            msgslist.Clear();
        }
        #endregion

        public bool IsTyping { get => isTyping; set => Set(nameof(IsTyping), ref isTyping, value); }
        /// <summary>
        /// Used as the type of every text message built by SendMessageCommand.
        /// </summary>
        public MessageType MessageType { get => messageType; set => Set(nameof(MessageType), ref messageType, value); }
        /// <summary>
        /// Shares its backing field with the video send, which writes the field directly without
        /// raising this property's change.
        /// </summary>
        public Resolution Resolution { get => resolution; set => Set(nameof(Resolution), ref resolution, value); }
        #region Message Read Info Status
        private RelayCommand<string> messageReadInfoStatusDetailCommand;
        public RelayCommand<string> MessageReadInfoStatusDetailCommand
        {
            get => messageReadInfoStatusDetailCommand ?? (messageReadInfoStatusDetailCommand = new RelayCommand<string>(
                (msgID) =>
                {
                    ExecuteMessageReadInfoStatusDetailPage(msgID);
                }));
        }

        /// <summary>
        /// Opens the group message status page with the message id as its only parameter.
        /// </summary>
        private void ExecuteMessageReadInfoStatusDetailPage(string msgID)
        {
            ActorSystemRefs.Navigation.NavigateTo("GroupMesageStatusPage", new object[] { msgID });
        }

        #endregion

        #region Create Directory
        /// <summary>
        /// Returns a path of the form ChatFilesBasePath/recipient/&lt;new
        /// GUID&gt;&lt;extension&gt;, creating the disk folder if it is missing. A FileItem
        /// directory record for the recipient, under "/&lt;account&gt;/chatfiles" and named after
        /// the friend's display name, is requested from AccountManager only when Realm reports no
        /// such directory. recipient must match exactly one Friend: no match leaves friend null and
        /// the DisplayName read throws, and more than one match makes SingleOrDefault throw.
        /// </summary>
        private string CreateUserFolder(AccountSettings accountSettings, string recipient, FileMessage fileMsg)
        {
            string messageRootFolderPath = Path.Combine(accountSettings.ChatFilesBasePath, recipient);

            if (!Directory.Exists(messageRootFolderPath))
            {
                Directory.CreateDirectory(messageRootFolderPath);
            }

            string fileName = Path.Combine(messageRootFolderPath, Guid.NewGuid().ToString() + fileMsg.Extension);

            string activeAccount = ActorSystemRefs.ActiveAccount;
            var realm = RealmDatabase.GetInstance(activeAccount);
            var friendlist = realm.All<Friend>();
            var friend = friendlist.Where(x => x.UserId == recipient).SingleOrDefault();

            FileItem folder = new FileItem();
            folder.Name = friend.DisplayName;
            folder.FilePath = recipient;
            folder.IsDirectory = true;
            // The record uses local time from DateTime.Now, while the outgoing messages use UTC.
            folder.CreatedTime = DateTime.Now;
            folder.Type = FileItemType.Chat;
            folder.Parent = "/" + activeAccount + "/chatfiles";

            // The check runs on every call. AddFileItem is sent asynchronously, so the record may
            // not yet exist when the next forward checks.
            var chatdirectoryTail = RealmDatabase.CheckIfDirectoryExist(activeAccount, folder.Parent, folder.FilePath);
            if (!chatdirectoryTail)
            {
                ActorSystemRefs.AccountManager.Tell(new AddFileItem(activeAccount, folder));
            }
            return fileName;
        }
        #endregion

        #region Profile full view command

        private RelayCommand<string> profileFullViewCommand;
        public RelayCommand<string> ProfileFullViewCommand
        {
            get => profileFullViewCommand ?? (profileFullViewCommand = new RelayCommand<string>(
                (friendId) =>
                {
                    ExecuteProfileFullViewCommand(friendId);
                }));
        }

        /// <summary>
        /// Opens the profile page with the friend id as its only parameter.
        /// </summary>
        private void ExecuteProfileFullViewCommand(string friendId)
        {
            ActorSystemRefs.Navigation.NavigateTo("ProfileFullPage", new object[] { friendId });
        }
        #endregion

        #region Navigate To Friends Page

        /// <summary>
        /// Opens the friends page with the actor and the selection mode. Unlike the conference
        /// variant, no member list is passed.
        /// </summary>
        public void NavigateTo(SelectionMode mode)
        {
            ActorSystemRefs.Navigation.NavigateTo("FriendsPage", new object[] { Actor, mode });
        }
        #endregion

        #region Draft Message Updation
        private RelayCommand saveDraftMsgCommand;
        public RelayCommand SaveDraftMsgCommand
        {
            get => saveDraftMsgCommand ?? (saveDraftMsgCommand = new RelayCommand(() =>
            {
                ExecuteSaveDraftMsgCommand();
            }));
        }

        /// <summary>
        /// Draft save and removal only tell the actor. The draft text itself is not passed along.
        /// </summary>
        private void ExecuteSaveDraftMsgCommand()
        {
            Actor.Tell(ConversationViewActorCommands.SaveDraftMessage);
        }
        private RelayCommand removeDraftMsgCommand;
        public RelayCommand RemoveDraftMsgCommand
        {
            get => removeDraftMsgCommand ?? (removeDraftMsgCommand = new RelayCommand(() =>
            {
                ExecuteRemoveDraftMsgCommand();
            }));
        }

        private RelayCommand updateFavouriteUserCommand;
        public RelayCommand UpdateFavouriteUserCommand
        {
            get => updateFavouriteUserCommand ?? (updateFavouriteUserCommand = new RelayCommand(() =>
            {
                ExecuteUpdateFavouriteUserCommand();
            }));
        }

        /// <summary>
        /// The actor receives only UpdateFavouriteStatus. This view model sends no current
        /// favourite value.
        /// </summary>
        private void ExecuteUpdateFavouriteUserCommand()
        {
            Actor.Tell(ConversationViewActorCommands.UpdateFavouriteStatus);
        }

        private void ExecuteRemoveDraftMsgCommand()
        {
            Actor.Tell(ConversationViewActorCommands.RemoveDraftMessage);
        }

        #endregion

        /// <summary>
        /// Loads messages, then subscribes the actor to the friend's updates, live events and
        /// typing events for FriendId. OnDisappearing sends the matching three unsubscribes, so any
        /// subscription added here needs a counterpart there.
        /// </summary>
        public override void OnAppearing()
        {
            Actor.Tell(ConversationViewActorCommands.LoadMessages);
            ActorSystemRefs.AccountManager.Tell(new SubscribeToFriend(Actor, FriendId));
            ActorSystemRefs.AccountManager.Tell(new SubscribeToLiveEvent(Actor, FriendId));
            ActorSystemRefs.AccountManager.Tell(new SubscribeToTypingEvent(Actor, FriendId));

            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromFriend(Actor, FriendId));
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromLiveEvent(Actor, FriendId));
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromTypingEvent(Actor, FriendId));
            // The recents entry for this conversation is updated in Realm directly, not through an
            // actor, when the screen goes away.
            RealmDatabase.UpdateRecents(new List<string> { friendId }, ActorSystemRefs.ActiveAccount);

            base.OnDisappearing();
        }

        #region private properties
        private bool isTyping;
        private MessageType messageType;
        private Resolution resolution;
        #endregion

        #region check user is group memember
        /// <summary>
        /// Recomputed with a Realm query on every read, and raises no change notification. It
        /// returns true only when friendId is non-empty, a friend record with that id exists, and a
        /// GroupParticipants row pairs that group id with the active account. In every other case
        /// it returns false.
        /// </summary>
        public bool CheckYouExistsInGroup
        {
            get
            {
                if (!string.IsNullOrEmpty(friendId))
                {
                    var ContactInfo = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
                    if (ContactInfo != null)
                    {
                        var realm = RealmDatabase.GetInstance(ActorSystemRefs.ActiveAccount);
                        var participants = realm.All<GroupParticipants>();
                        var searchQuery = participants.Where(x => x.GroupId == this.friendId && x.FriendId == ActorSystemRefs.ActiveAccount).ToList();
                        if (searchQuery.Count() == 0)
                        {
                            return false;
                        }
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region Last seen Logic

        /// <summary>
        /// The actor receives only SendLastSeenTime. The result reaches the view through properties
        /// such as LastSeen.
        /// </summary>
        public void LastSeenTime()
        {
            Actor.Tell(ConversationViewActorCommands.SendLastSeenTime);
        }
        #endregion

        #region Typing Event
        private RelayCommand typingEventCommand;
        public RelayCommand TypingEventCommand
        {
            get => typingEventCommand ?? (typingEventCommand = new RelayCommand(() =>
            {
                ExecuteTypingEventCommand();
            }));
        }
        /// <summary>
        /// Starts at default(DateTimeOffset), the minimum value, so the first typing event always
        /// passes the interval check.
        /// </summary>
        private DateTimeOffset LastTypingSentTime;
        const int TypingInterval = 2; // In seconds
        private string updateUserTyping;
        private string updateReplyUI;


        /// <summary>
        /// Sends at most one typing notice per TypingInterval seconds. Example: after a send at
        /// 10.0 s, a keystroke at 11.5 s is skipped because 1.5 &lt; 2, while one at 12.0 s sends
        /// and restarts the window. A gap of exactly zero also sends.
        /// </summary>
        private void ExecuteTypingEventCommand()
        {
            var timespan = DateTimeOffset.UtcNow - LastTypingSentTime;
            if (timespan.TotalSeconds >= TypingInterval || timespan.TotalSeconds == 0)
            {
                LastTypingSentTime = DateTimeOffset.UtcNow;
                Actor.Tell(ConversationViewActorCommands.SendTypingMessage);
            }
        }
        #endregion
    }
}
