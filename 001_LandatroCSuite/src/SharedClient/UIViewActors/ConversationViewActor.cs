/*
 * An Akka.NET actor that runs the logic behind a conversation screen by reading from and writing
 * to the ConversationViewModel it is given. The constructor loads the friend record from the local
 * Realm database for the active account, then registers three handlers. They take UI commands,
 * lists of selected messages (acted on according to the view model's SelectedContextAction), and
 * any other object, which is dispatched by its runtime type name. Most work is sent as messages to
 * ActorSystemRefs.AccountManager. Screen state such as IsBusy, LastSeen, Title and ErrorMessage is
 * written straight onto the shared view model. Akka.NET tries handlers in the order they are
 * registered, so the final Receive<object> only sees what the first two did not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Extensions;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services;
using Landatro.CSuite.SharedClient.ViewModels;
using Realms;
using Message = Landatro.CSuite.SharedClient.Models.Message;
using UserStatus = Landatro.CSuite.Core.Requests.UserStatus;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ConversationViewActor : ReceiveActor
    {
        /// <summary>
        /// The view model is shared with the UI: commands read their inputs from it (FriendId,
        /// Text, FileTrackData, SelectedContextAction), and results are written back onto it.
        /// </summary>
        private readonly ConversationViewModel _viewModel;
        public static Message dummyMessage;
        public ConversationViewActor(ConversationViewModel viewModel)
        {
            _viewModel = viewModel;
            var realm = RealmDatabase.GetInstance(ActorSystemRefs.ActiveAccount);           
            // Friend is looked up once here from FriendId and is not reloaded later. The command
            // cases that read Friend.UserId or Friend.FriendType all use this value.
            _viewModel.Friend = RealmDatabase.GetFriend(_viewModel.FriendId, ActorSystemRefs.ActiveAccount);
            // Registers the handlers in a fixed order. The commands and List<Message> handlers
            // must come before the catch-all Receive<object>, or that one would take every
            // message.
            Ready();
        }

        private void Ready()
        {

            Receive<ConversationViewActorCommands>(command =>
            {
                switch (command)
                {
                    case ConversationViewActorCommands.LoadGroupMembers:
                        {
                            // LoadGroupMembers only empties GroupMembersList here. Nothing in this
                            // actor refills it.
                            _viewModel.GroupMembersList.Clear();
                        }
                        break;

                    case ConversationViewActorCommands.LoadMessages:
                        // IsBusy is set before the query and cleared in the finally block below. A
                        // LoadMessages that arrives while the flag is already true returns without
                        // querying again.
                        if (_viewModel.IsBusy)
                            return;

                        _viewModel.IsBusy = true;

                        var notSeenYet = new List<Message>();
                        var convertedMessages = new List<Message>();

                    
                        IQueryable<Message> messages;
                        // Device and group conversations pass true to GetMessages and every other
                        // friend type passes false. A null Friend takes the false branch.
                        if (_viewModel.Friend !=null && (_viewModel.Friend.FriendType == FriendType.Device || _viewModel.Friend.FriendType == FriendType.Group))
                        {
                            messages =
                            RealmDatabase.GetMessages(_viewModel.FriendId, ActorSystemRefs.ActiveAccount, true);
                        }
                        else
                        {
                            messages =
                         RealmDatabase.GetMessages(_viewModel.FriendId, ActorSystemRefs.ActiveAccount, false);
                        }
                     
                        // The Realm collection reflects the query results as they change.
                        // TagMessages and UnTagMessages later look messages up in it by token.
                        _viewModel.Messages = messages.AsRealmCollection();     

                        try
                        {
                            // mark all messages as Seen
                            foreach (var message in messages)
                            {
                                // The try is per message, so a message whose Sender check throws
                                // is skipped and the rest of the loop still runs.
                                try
                                {
                                    // Collects only incoming messages that are not yet Seen. For
                                    // example, take one message sent by the active account, one
                                    // incoming Seen message, and one incoming message with any
                                    // other status: only the third is collected.
                                    if (!message.Sender.Equals(ActorSystemRefs.ActiveAccount) && message.Status != MessageStatus.Seen)
                                    {
                                        notSeenYet.Add(message);
                                    }
                                }
                                catch (Exception ex) { }
                            }
                            // Receipts are sent only after the whole query has been scanned.
                            // Whether each collected message is actually sent depends on its type,
                            // as decided in MarkMessagesAsSeen.
                            this.MarkMessagesAsSeen(notSeenYet);

                        }
                        catch (Exception ex)
                        {

                        }

                        finally
                        {
                            // Runs even when the query or the marking throws, so IsBusy never
                            // stays true and later LoadMessages commands still run.
                            _viewModel.IsBusy = false;

                        }

                        break;

                    case ConversationViewActorCommands.OpenFileFullView:
                        // The page gets two string parameters in this order: the friend's UserId,
                        // then the token of the message currently selected in the view model.
                        ActorSystemRefs.Navigation.NavigateTo("FileFullViewPage",new string[] { _viewModel.Friend.UserId, _viewModel.selectedMessage.MessageToken},NavigationType.None);
                        break;

                    case ConversationViewActorCommands.SaveDraftMessage:
                        {
                            // The draft is keyed by FriendId and carries the typed text together
                            // with the reply flag and reply token. This lets the reply state be
                            // restored with the draft.
                            ActorSystemRefs.AccountManager.Tell(new SaveDraftMessage(_viewModel.FriendId, _viewModel.Text, _viewModel.isReplyMsg,_viewModel.replyMsgToken));
                        }

                        break;

                    case ConversationViewActorCommands.RemoveDraftMessage:
                        {
                            var friendId = _viewModel.FriendId;
                            var friendUserId = _viewModel.Friend.UserId;
                            // Deleting uses the friend's UserId, not the FriendId that
                            // SaveDraftMessage keys on.
                            ActorSystemRefs.AccountManager.Tell(new DeleteDraftMessage( _viewModel.Friend.UserId));
                        }

                        break;

                    case ConversationViewActorCommands.GroupMesageStatus:
                        {
                            // The group status page receives the token of the message whose info
                            // was requested.
                            ActorSystemRefs.Navigation.NavigateTo("GroupMesageStatusPage", new object[] { _viewModel.InfoMessageToken }, NavigationType.None);
                        }
                        break;

                    case ConversationViewActorCommands.SendFileTrack:
                        try
                        {
                            // The track item is built from FileTrackData. Element 0 of that array
                            // equal to "True" sends the track through AccountManager. Any other
                            // value stores it locally with IsSent set to false.
                            var track = SharedUtils.GetFileTrackItem(_viewModel.FileTrackData);
                            if (_viewModel.FileTrackData[0] == "True")
                            {
                                ActorSystemRefs.AccountManager.Tell(new SendFileTrack(track.FileTrackId, track.SenderId, track.Type,track.Duration));
                            }
                            else
                            {
                                track.IsSent = false;
                                RealmDatabase.SaveFileTrackItem(ActorSystemRefs.ActiveAccount, track);
                            }
                          
                        }
                        catch (Exception ex)
                        {
                           
                        }
                        break;
                     
                    case ConversationViewActorCommands.UpdateFavouriteStatus:
                        // Only the friend's UserId is sent. The new favourite state is worked out
                        // by whoever handles UpdateUserFavouriteStaus.
                        ActorSystemRefs.AccountManager.Tell(new UpdateFavouriteUserStaus(_viewModel.Friend. UserId));
                        break;

                    case ConversationViewActorCommands.SendEvaporateTime:
                        // Builds AccountSettings for the active account and copies the interval
                        // from SharedUtils.EvaporateIntervalTime onto it.
                        var account = new AccountSettings(ActorSystemRefs.ActiveAccount);
                        account.EvaporateInterval = SharedUtils.EvaporateIntervalTime;
                        break;

                    case ConversationViewActorCommands.SendLastSeenTime:
                        var currentFriend = _viewModel.FriendId;
                     
                        // Requests the friend's last-seen time, tagged with
                        // ClientEventType.UserFineTuning. The results that update LastSeen are
                        // handled in the catch-all handler below.
                        ActorSystemRefs.AccountManager.Tell(new SendLastSeenRequest(ActorSystemRefs.ActiveAccount, currentFriend, ClientEventType.UserFineTuning));
                        break;

                    case ConversationViewActorCommands.SendTypingMessage:
                        // Without a Friend the chat type is unknown, so no typing notice is sent.
                        if (_viewModel.Friend == null)
                            return;

                        // For individual and device chats the friend id goes in the second
                        // argument. For any other type, such as a group, it goes in the third.
                        // The unused slot is always an empty string.
                        switch (_viewModel.Friend.FriendType)
                        {
                            case FriendType.Individual:
                            case FriendType.Device:
                                ActorSystemRefs.AccountManager.Tell(new SendIsTypingMessage(ActorSystemRefs.ActiveAccount, _viewModel.FriendId, string.Empty, _viewModel.IsTyping));
                                break;
                            default:
                                ActorSystemRefs.AccountManager.Tell(new SendIsTypingMessage(ActorSystemRefs.ActiveAccount, string.Empty, _viewModel.FriendId, _viewModel.IsTyping));
                                break;
                        }
                        break;

                    case ConversationViewActorCommands.RemoveDirtyMessages:
                        // get rid of the account dirty record, 
                        // this will ensure that when receiving new messages they are assigned to the proper account
                        ActorSystemRefs.AccountManager.Tell(new RemoveDirtyRecents(_viewModel.Friend.UserId, RecentActivityType.DirtyMessage));
                        break;
                }

            });

            // Acts on the messages chosen in the UI. The string in SelectedContextAction selects
            // the action, and a null or unknown action falls to default and does nothing.
            Receive<List<Message>>(messages =>
            {
                try
                {
                    // Opened for the active account. TagMessages and UnTagMessages write through
                    // this instance.
                    var realm = RealmDatabase.GetInstance(ActorSystemRefs.ActiveAccount);

                   
                    string selectedAction = _viewModel.SelectedContextAction;
                    switch (selectedAction)
                    {
                        case "DeleteMessages":
                            {
                                // Plain delete passes the whole list on unchanged, with no
                                // filtering by token.
                                ActorSystemRefs.AccountManager.Tell(new DeleteMessages(messages));
                            }
                            break;
                        case "DeleteMessagesForAll":
                            try
                            {

                                var friendType = FriendType.Individual;

                                if (messages !=null)
                                {
                                    List<MessageTrackInfo> messagesToken = new List<MessageTrackInfo>();
                                    foreach (var item in messages)
                                    {
                                        // Only messages with both a MessageToken and a TrackId are
                                        // kept. For three selected messages where one has no
                                        // TrackId, two entries are sent. If none qualify, an empty
                                        // list is still sent.
                                        if (!string.IsNullOrEmpty(item.MessageToken) && !string.IsNullOrEmpty(item.TrackId))
                                        {
                                            messagesToken.Add(new MessageTrackInfo { MessageToken = item.MessageToken, TrackId = item.TrackId });
                                        }
                                    }
                                    // Keyed by FriendId, with null as the third argument. A null
                                    // messages list skips the send and leaves
                                    // DeleteMsgForAllStatus unchanged.
                                    ActorSystemRefs.AccountManager.Tell(new DeleteMessageForAll(messagesToken, _viewModel.FriendId, null));
                                }
                            }
                            catch (Exception ex)
                            {
                                // This status text is set only when building or sending the
                                // request throws.
                                _viewModel.DeleteMsgForAllStatus = "Messages not deleted";
                            }
                           
                           
                            break;
                        case "TagMessages":
                                        messages.ForEach(e => {
                                            {
                                                // The local copy is found by MessageToken among the
                                                // loaded Messages. A selected message that is not in
                                                // that collection gets no local change but is still
                                                // included in the request sent below.
                                                var msg = _viewModel.Messages.FirstOrDefault(x => x.MessageToken == e.MessageToken);
                                                if (msg != null)
                                                {
                                                    // Each flag change runs in its own Realm write
                                                    // transaction, one per matched message.
                                                    realm.Write(() =>
                                                    {
                                                        msg.IsTagged = true;
                                                    });
                                                }
                                            }
                                        });
                                        // The local flags are written first, then AccountManager
                                        // is told about the full selected list.
                                        ActorSystemRefs.AccountManager.Tell(new TagMessages(messages));
                                        break;
                        case "UnTagMessages":
                                        messages.ForEach(e => {
                                            {
                                                var msg = _viewModel.Messages.FirstOrDefault(x => x.MessageToken == e.MessageToken);
                                                if (msg != null)
                                                {
                                                    realm.Write(() =>
                                                    {
                                                        msg.IsTagged = false;
                                                    });
                                                }
                                            }
                                        });
                                        // Mirrors TagMessages but clears IsTagged. The full list
                                        // is again sent after the local writes.
                                        ActorSystemRefs.AccountManager.Tell(new UnTagMessages(messages));
                                        break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                }
            });

            // Matches on the class name without its namespace, using GetType().Name against
            // nameof. The `as` cast then gives the typed message, and types that are not listed
            // are ignored.
            Receive<object>(obj =>
            {
                var typeInfo = obj.GetType().Name;
                switch (typeInfo)
                {
                    case nameof(MessageSaved):
                        {
                            var messageSaved = obj as MessageSaved;
                            try
                            {
                                // The message is reloaded by token from the active account's
                                // database. Only messages from another sender get a seen receipt.
                                var msg = RealmDatabase.GetMessage(ActorSystemRefs.ActiveAccount, messageSaved.MessageToken);
                                if (msg != null)
                                {                              

                                    if (msg.Sender != ActorSystemRefs.ActiveAccount)
                                    {
                                        // Same rule as MarkMessagesAsSeen. Text, Audio or Location
                                        // messages are marked seen at once. Other types are marked
                                        // only once their status is FileDownloaded.
                                        if (msg.Type.HasFlag(MessageType.Text) || msg.Type.HasFlag(MessageType.Audio) || msg.Type.HasFlag(MessageType.Location))
                                        {
                                            ActorSystemRefs.AccountManager.Tell(new MarkMessageAsSeen(msg.Sender, new List<string> { msg.MessageToken }, DateTimeOffset.UtcNow));
                                        }
                                        else if (msg.Status == MessageStatus.FileDownloaded)
                                        {
                                            ActorSystemRefs.AccountManager.Tell(new MarkMessageAsSeen(msg.Sender, new List<string> { msg.MessageToken }, DateTimeOffset.UtcNow));
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                // A failure here is written to the console and the handler carries
                                // on.
                                Console.WriteLine(ex.Message);
                            }

                        }

                        break;

                    case nameof(GroupParticipantDetails):
                        {
                            var message = obj as GroupParticipantDetails;
                            // Only Add, Decline, VideoConference and AudioConference updates with
                            // a GroupId set are used. They copy CheckYouExistsInGroup into
                            // IsYouExistsinGroup.
                            if (!string.IsNullOrEmpty(message.GroupId) && (message.ActionType == GroupActionType.Add || message.ActionType == GroupActionType.Decline ||
                                message.ActionType == GroupActionType.VideoConference || message.ActionType == GroupActionType.AudioConference))
                            {
                                if (_viewModel.CheckYouExistsInGroup)
                                {
                                    _viewModel.IsYouExistsinGroup = true;
                                }
                                else
                                {
                                    _viewModel.IsYouExistsinGroup = false;
                                }
                                return;
                            }
                        }
                        break;
                    case nameof(MessageDeleted):
                        {
                            var messageDeleted = obj as MessageDeleted;
                        }
                        break;

                    case nameof(UpdateMessageStatus):
                        {
                            var message = obj as UpdateMessageStatus;
                        }
                        break;

                    case nameof(SendMessage):

                        var sendMessage = obj as SendMessage;

                        // SendMessage is forwarded as is. Creating it and handling any failure
                        // reply happen elsewhere.
                        ActorSystemRefs.AccountManager.Tell(sendMessage);
                        break;
                    case nameof(SendMessageFailed):

                        var response = obj as SendMessageFailed;
                        // Text from the failure takes priority. Otherwise only NetworkFailure and
                        // NoDevices are mapped to text, and any other Error leaves ErrorMessage as
                        // it was.
                        if (!string.IsNullOrEmpty(response.Text))
                        {
                            _viewModel.ErrorMessage = response.Text;
                        }
                        else
                        {
                            switch (response.Error)
                            {
                                case MessageError.NetworkFailure:
                                    _viewModel.ErrorMessage = "Network Failure";
                                    break;

                                case MessageError.NoDevices:
                                    _viewModel.ErrorMessage = "No Devices Found";
                                    break;
                            }
                        }
                        break;

                    case nameof(SelectFriendsCommand):
                        var selectFriendsPage = obj as SelectFriendsCommand;

                        // The view model chooses the friends page from the selection mode carried
                        // by the message.
                        _viewModel.NavigateTo(selectFriendsPage.SelectionMode);
                        break;

                    case nameof(SelectedFriends):
                        var selectedFriends = obj as SelectedFriends;

                        switch (selectedFriends)
                        {
                            // Only friends found in the database are included. For friends "A" and
                            // "B" and Title "T", the call name is "A,B ( T )". If none are found,
                            // the id list is empty and the name is " ( T )".
                            case SelectedFriends items when items.Mode == SelectionMode.VideoChatInitiation:
                                var fiendIds = new List<string>();
                                var groupName = string.Empty;
                                foreach (var item in items.Items)
                                {
                                    var friend = RealmDatabase.GetFriend(item.FriendId, ActorSystemRefs.ActiveAccount);
                                    if (friend != null)
                                    {
                                        fiendIds.Add(item.FriendId);
                                        groupName += friend.DisplayName + ",";
                                    }
                                }
                                if (!string.IsNullOrEmpty(groupName))
                                {
                                    // TrimEnd removes the comma left after the last name.
                                    groupName = groupName.TrimEnd(',');
                                }
                                
                                _viewModel.ExecuteConferenceCall(fiendIds, groupName + " ( "+ _viewModel.Title+" )");
                                break;
                            default:
                                // Every selection mode other than VideoChatInitiation is treated
                                // as forwarding messages to the selected friends.
                                _viewModel.ExecuteMessageForwad(selectedFriends);
                                break;
                        }

                        break;

                    case nameof(FileRetry):
                        var fileRetry = obj as FileRetry;
                        // Retries go to AccountManager unchanged.
                        ActorSystemRefs.AccountManager.Tell(fileRetry);
                        break;

                    case nameof(FetchLastSeenResult):
                        var result = obj as FetchLastSeenResult;
                        // On success, a LastSeen status shows the formatted time and Online shows
                        // "Online". Other statuses leave LastSeen unchanged. UserLastSeenNotFound
                        // clears it, and any other error keeps the old value.
                        if (result.Response == Errors.None)
                        {
                            switch (result.Status)
                            {
                                case UserStatus.LastSeen:
                                    _viewModel.LastSeen = result.LastSeenTime.ToLandatroLastSeen();
                                    break;
                                case UserStatus.Online:
                                    _viewModel.LastSeen = "Online";
                                    break;
                            }
                        }
                        else if (result.Response == Errors.UserLastSeenNotFound)
                        {
                            _viewModel.LastSeen = string.Empty;
                        }
                        return;


                    case nameof(LiveEventMessage):

                        var liveStatus = obj as LiveEventMessage;
                        // Online, Offline and Typing display the enum name as text. Disconnected
                        // shows the formatted last-seen time, and other values change nothing.
                        switch (liveStatus.Status)
                        {
                            case Presence.Online:
                            case Presence.Offline:
                            case Presence.Typing:
                                _viewModel.LastSeen = liveStatus.Status.ToString();
                                break;
                            case Presence.Disconnected:
                                _viewModel.LastSeen = liveStatus.LastSeenTime.ToLandatroLastSeen();
                                break;
                        }
                        break;

                    case nameof(UpdateTypingMessage):
                        var typingMsg = obj as UpdateTypingMessage;
                        switch(typingMsg)
                        {
                            // Updates with no sender are ignored. A sender that is not a stored
                            // friend is ignored as well.
                            case UpdateTypingMessage msg when !string.IsNullOrEmpty(msg.SenderUserId):
           
                                    var friend = RealmDatabase.GetFriend(msg.SenderUserId, ActorSystemRefs.ActiveAccount);
                                    if (friend == null)
                                        break;
                                    _viewModel.UpdateUserTyping = friend.DisplayName;
                                    _viewModel.IsTyping = msg.IsTyping;
                                break;
                        }
                        break;

                    case nameof(EditGroupName):
                        var editGroupNameMsg = obj as EditGroupName;
                        // Renames of other groups are ignored, so only this conversation's title
                        // changes.
                        if (_viewModel.FriendId == editGroupNameMsg.GroupId)
                        {
                            _viewModel.Title = editGroupNameMsg.NewGroupName;
                        }
                        break;

                    case nameof(ConversationUserProfileUpdate):
                        var profileMsg = obj as ConversationUserProfileUpdate;

                        // Only a message with a UserID updates IsUserProfileChanged, and it copies
                        // IsAvator as is.
                        if (profileMsg != null && !string.IsNullOrEmpty( profileMsg.UserID ))
                        {
                            _viewModel.IsUserProfileChanged = profileMsg.IsAvator;
                        }
                        break;
                }
            });
        }
        /// <summary>
        /// Sends one MarkMessageAsSeen per message, addressed to its sender, with a single-token
        /// list stamped with the current UTC time. The try wraps the whole loop, so an exception
        /// stops the messages that remain.
        /// </summary>
        private void MarkMessagesAsSeen(List<Message> notSeenYet)
        {
            try
            {
                foreach (var item in notSeenYet)
                {
                    if (item.Type.HasFlag(MessageType.Text) || item.Type.HasFlag(MessageType.Audio) || item.Type.HasFlag(MessageType.Location))
                    {
                        ActorSystemRefs.AccountManager.Tell(new MarkMessageAsSeen(item.Sender, new List<string> { item.MessageToken }, DateTimeOffset.UtcNow));
                    }
                    else if (item.Status == MessageStatus.FileDownloaded)
                    {
                        ActorSystemRefs.AccountManager.Tell(new MarkMessageAsSeen(item.Sender, new List<string> { item.MessageToken }, DateTimeOffset.UtcNow));
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }
    }
}
