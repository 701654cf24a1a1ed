/*
 * Handles the dashboard's messages. It turns UI commands and friend selections into navigation,
 * voice calls and outgoing messages, and passes account requests and backend replies between the
 * account manager actor and the dashboard view model. State is shared in two places: the injected
 * view model (selected account, shared content and its type, current selection, connection flag)
 * and the static ActorSystemRefs (active account, navigation, account manager and call manager
 * actors). Content shared to several recipients goes from SelectedFriends through
 * SendMessageCommand or SendFileMessage and ends as a SendMessage or SendBroadcastMessage told to
 * the account manager. Deleting an account removes its local data, then shuts down and rebuilds
 * the whole actor system.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;
using System.IO;
using Landatro.CSuite.Core;
using System.Collections.Generic;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.Core.Events;
using Message = Landatro.CSuite.SharedClient.Messages.Message;
using ClientEventType = Landatro.CSuite.Core.Events.ClientEventType;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class DashboardViewActor : ReceiveActor
    {
        /// <summary>
        /// The view model shared with the UI. Handlers read the selection and shared content from
        /// it and write results, such as the connection flag, back into it.
        /// </summary>
        private readonly DashboardViewModel _viewModel;

        public DashboardViewActor(DashboardViewModel viewModel)
        {
            _viewModel = viewModel;
            // A ReceiveActor's handlers must be registered while it is being constructed, so Ready
            // is called from the constructor and every Receive inside it is set up once.
            Ready();
        }

        private void Ready()
        {
            //Handles the event calls in Dashboard Page
            Receive <DashboardViewActorCommands>(async (command) =>  
            {
                // LoadStateData runs the shred check for the active account. The check only runs
                // when shredding is enabled in that account's saved settings.
                if (command == DashboardViewActorCommands.LoadStateData)
                {
                    var activeAccountId = ActorSystemRefs.ActiveAccount;
                    var settingsInstance = new AccountSettings(activeAccountId);

                    //check if messages need to be shredded based on the saved account setting(setting of message shred days) at app launch
                    if (settingsInstance.IsShredEnabled)
                    {
                        // The cutoff is MessagesShredDays before the current local time. For
                        // example, with 7 days the cutoff is one week ago, and that cutoff is
                        // passed with the account id to CheckShredMessages.
                        var shredDate = DateTimeOffset.Now.AddDays(-settingsInstance.MessagesShredDays);
                    
                        var isMessagesShredded = RealmDatabase.CheckShredMessages(shredDate, activeAccountId);
                    
                        // Only a true result from the database check leads to the shred page, with
                        // "ShredAction" as its single page argument.
                        if (isMessagesShredded)
                        {
                            ActorSystemRefs.Navigation.NavigateTo("ShredModePage", new object[] { "ShredAction" }, NavigationType.None);                        
                        }                        
                    }
                }
                else if (command == DashboardViewActorCommands.DeleteAccount)
                {
                    // A null or empty SelectedAccountId leaves the command with no effect.
                    if (!string.IsNullOrEmpty(_viewModel.SelectedAccountId))
                    {
                        var accountSettings = new AccountSettings(_viewModel.SelectedAccountId);
                        var deviceInfoDel = RealmDatabase.GetDeviceInfo(accountSettings.DeviceId, _viewModel.SelectedAccountId);

                        // The device delete request is sent only when a device record exists for
                        // the account's DeviceId. Local files and table data are deleted in every
                        // case.
                        if (deviceInfoDel != null)
                        {
                            // Tell only queues the request for the account manager, and nothing
                            // here waits for an answer.
                            ActorSystemRefs.AccountManager.Tell(new SendDeviceDeleteRequest(accountSettings.DeviceId, ClientEventType.Logout));
                        }
                        RealmDatabase.DeleteAllUserFiles(_viewModel.SelectedAccountId);
                        RealmDatabase.DeleteAllTablesData(_viewModel.SelectedAccountId);



                        // The account manager is told the network is disconnected before the actor
                        // system that hosts it, and this actor, is terminated.
                        ActorSystemRefs.AccountManager.Tell(NetworkDisconnected.Instance);
                        // Awaiting Terminate means the static references are reset only after
                        // shutdown has finished. Then Initialize and InitializeAccountActors run,
                        // in that order, to build a fresh system.
                        await ActorSystemRefs.System.Terminate();
                        ActorSystemRefs.System = null;
                        // The flag is cleared so that the static state no longer reports account
                        // actors belonging to the terminated system.
                        ActorSystemRefs.IsAccountActorsCreated = false;
                        ActorSystemRefs.Initialize();
                        ActorSystemRefs.InitializeAccountActors();
                    }
                }
            });

            //Handle the Select Friend command event
            Receive<SelectFriendsCommand>((message) =>
            {
               
                // The selection mode from the command is handed to the view model, which chooses
                // where to navigate.
                _viewModel.NavigateTo(message.SelectionMode);
            });

            // This and the next three handlers forward the message unchanged to the account
            // manager. Because Tell inside an actor uses this actor as the sender, any reply comes
            // back to this actor.
            Receive<AddGroup>(message =>
            {
                ActorSystemRefs.AccountManager.Tell(message);
            });

            Receive<CreateGroupParticipants>(message =>
            {
                ActorSystemRefs.AccountManager.Tell(message);
            });

            Receive<SaveMessage>(message =>
            {
                ActorSystemRefs.AccountManager.Tell(message);
            });

            Receive<SaveRecents>(message =>
            {
                ActorSystemRefs.AccountManager.Tell(message);
            });

            //Handle the Selected Friend command event
            Receive<SelectedFriends>((message) =>
            {
                // A selection with null Items is ignored for every mode.
                if (message.Items != null)
                {
                    switch (message.Mode)
                    {
                        // None, ViewFriend and Chat all open the conversation with the first
                        // selected item. ClearStack navigation is used, as it is for the dialing
                        // page below.
                        case SelectionMode.None:
                        case SelectionMode.ViewFriend:
                        case SelectionMode.Chat:
                            if (message.Items != null)
                            {
                                ActorSystemRefs.Navigation.NavigateTo("ConversationPage", new object[] { message.Items[0].FriendId }, NavigationType.ClearStack);
                            }
                            break;
                        case SelectionMode.OneToOneCall:
                            // A one-to-one call uses only the first selected item. If that friend
                            // is not in the active account's database, no navigation or call
                            // happens.
                            var friendInfo = RealmDatabase.GetFriend(message.Items[0].FriendId, ActorSystemRefs.ActiveAccount);
                            if (friendInfo != null)
                            {
                            
                                // The same call id goes to both the dialing page and MakeCall, so
                                // the page and the call manager refer to the same call.
                                var callId = Guid.NewGuid().ToString();

                                // Make navigation before making a call to see the update in dailng page
                                ActorSystemRefs.Navigation.NavigateTo("DialingPage", new object[] { new List<string> { message.Items[0].FriendId }, friendInfo.DisplayName, callId, VoiceCallType.OneToOne }, NavigationType.ClearStack);
                                // Initiating the voice call with friend,after creating the call object and registration with voip service
                            

                                ActorSystemRefs.VoipCallManagerActor.Tell(new MakeCall(new List<string> { message.Items[0].FriendId }, friendInfo.DisplayName, false, VoiceCallType.OneToOne, friendInfo.DialingNumber,string.Empty, callId,ActorSystemRefs.ActiveAccount, string.Empty));
                            }
                            break;
                        case SelectionMode.GroupChat:
                        case SelectionMode.Broadcast:
                            // Group chat and broadcast selections are passed whole to the view
                            // model's title command rather than being handled here.
                            _viewModel.CreateTitleCommand.Execute(message);
                            break;
                        case SelectionMode.P2GroupCall:
                            var selectedFriends = new List<string>();
                            var groupNames = string.Empty;

                            // Only friends found in the active account are kept. An unknown id is
                            // left out of both the participant list and the name text.
                            using (var iterator = message.Items.GetEnumerator())
                            {
                                while (iterator.MoveNext())
                                {
                                    var current = iterator.Current;
                                    var frienedInfo = RealmDatabase.GetFriend(current.FriendId, ActorSystemRefs.ActiveAccount);
                                    if (frienedInfo != null)
                                    {
                                        selectedFriends.Add(current.FriendId);
                                       
                                        // Names are joined with a trailing comma. For example,
                                        // selecting Ann, an unknown id and Cy gives "Ann,Cy," and
                                        // the ids of Ann and Cy only.
                                        groupNames = groupNames + frienedInfo.DisplayName + ",";
                                    }
                                }
                            }
                            // Remove the last ',' from the text
                            if (!string.IsNullOrEmpty(groupNames))
                            {
                                // Continuing the example, "Ann,Cy," becomes "Ann,Cy". If no friend
                                // was found, the text stays empty and the list stays empty.
                                groupNames = groupNames.TrimEnd(',');
                            }

                            // The call and the group each get their own new id. groupNames serves
                            // both as the display name on the dialing page and as a MakeCall
                            // argument.
                            var callsId = Guid.NewGuid().ToString();
                            var groupId = Guid.NewGuid().ToString();
                            // Make navigation before making a call to see the update in dailng page
                            ActorSystemRefs.Navigation.NavigateTo("DialingPage", new object[] { selectedFriends, groupNames, callsId, VoiceCallType.GroupCall }, NavigationType.ClearStack);

                            var accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                            string voiceUserId = accountSettings.VoiceUserId;
                            // An empty voice user id is passed to MakeCall unchanged.
                            if (!string.IsNullOrEmpty(voiceUserId))
                            {
                                // As we are contructing a chat conversation for group voip call so we need to convert 'e' to 'c'
                                voiceUserId = voiceUserId.Replace('e', 'c');
                            }

                            // Initiating the voice call with friend,after creating the call object and registration with voip service
                            ActorSystemRefs.VoipCallManagerActor.Tell(new MakeCall(selectedFriends, groupNames, false, VoiceCallType.GroupCall, voiceUserId, groupNames, callsId, ActorSystemRefs.ActiveAccount,groupId));
                            break;
                        case SelectionMode.SendData:
                        case SelectionMode.ShareContentContact:
                            // For SendData and ShareContentContact, each selected recipient gets
                            // its own message, or its own copy of the shared file.
                            if (message.Items != null && message.Items.Count > 0)
                            {
                                foreach (var selectedItem in message.Items)
                                {
                                    var friendMessageTypeEvent = MessageType.None;
                                    string recieverVoipId = string.Empty;
                                    var friendFile = RealmDatabase.GetFriend(selectedItem.FriendId, ActorSystemRefs.ActiveAccount);
                                    if (friendFile != null)
                                    {
                                        // Nothing is sent when SharedContent is empty. Only Text
                                        // and File content types are handled; any other type sends
                                        // nothing.
                                        if (!string.IsNullOrEmpty(_viewModel.SharedContent))
                                        {
                                            switch (_viewModel.SharedContentMsgType)
                                            {
                                                case MessageType.Text:
                                                    // Friends and broadcast lists get plain Text, system
                                                    // groups get SystemGroupText and private groups get
                                                    // GroupText. Any other friend type leaves the type
                                                    // as None.
                                                    switch (friendFile.FriendType)
                                                    {
                                                        case FriendType.Friend:
                                                            friendMessageTypeEvent = MessageType.Text;
                                                            break;
                                                        case FriendType.SystemGroup:
                                                            friendMessageTypeEvent = MessageType.SystemGroupText;
                                                            break;
                                                        case FriendType.Broadcast:
                                                            friendMessageTypeEvent = MessageType.Text;
                                                            break;
                                                        case FriendType.PrivateGroup:
                                                            friendMessageTypeEvent = MessageType.GroupText;
                                                            break;
                                                    }
                                                    // The vapor time is always 0 for shared content.
                                                    SendMessageCommand(friendFile, 0, friendMessageTypeEvent);
                                                    break;
                                                case MessageType.File:
                                                    // For file content, SharedContent holds a source
                                                    // path. Only its file name is used to build the
                                                    // recipient's local directory path under the active
                                                    // account.
                                                    var sharedFileName = Path.GetFileName(_viewModel.SharedContent);
                                                    var localFileDir = SharedUtils.LocalFileDirectory(friendFile.UserId, sharedFileName, ActorSystemRefs.ActiveAccount);
                                                    var filePath = SharedUtils.GetUniqueFilePath(localFileDir);
                                                    
                                                    // When no unique path is returned, this recipient is
                                                    // skipped and no copy or message is made.
                                                    if (!string.IsNullOrEmpty(filePath))
                                                    {
                                                        // File.Copy without overwrite fails if the target
                                                        // exists. The unique path is obtained first for that
                                                        // reason, and each recipient gets a separate copy.
                                                        File.Copy(_viewModel.SharedContent, filePath);

                                                        switch (friendFile.FriendType)
                                                        {
                                                            case FriendType.Friend:
                                                                friendMessageTypeEvent = MessageType.File;
                                                                recieverVoipId = string.Empty;
                                                                break;
                                                            case FriendType.SystemGroup:
                                                                friendMessageTypeEvent = MessageType.SystemGroupFile;
                                                                // Groups pass their UserId as the group id of the
                                                                // file message; the other types pass an empty string.
                                                                recieverVoipId = friendFile.UserId;
                                                                break;
                                                            case FriendType.Broadcast:
                                                                friendMessageTypeEvent = MessageType.File;
                                                                recieverVoipId = string.Empty;
                                                                break;
                                                            case FriendType.PrivateGroup:
                                                                friendMessageTypeEvent = MessageType.PrivateGroupFile;
                                                                recieverVoipId = friendFile.UserId;
                                                                break;
                                                        }
                                                        // The copied path, not the original, is sent, with
                                                        // an evaporate time of 0.
                                                        SendFileMessage(friendFile, filePath, friendMessageTypeEvent, 0, recieverVoipId);
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                    }
                }
            });

            Receive<CreateGroupRequest>(message =>
            {
                ActorSystemRefs.AccountManager.Tell(message);
            });

            Receive<CreateBroadcastRequest>(message =>
            {
                ActorSystemRefs.AccountManager.Tell(message);
            });

            // Handle the event for group creation response from backend; a broadcast list's
            // reply goes on to the handler below.
            Receive<GroupCreationResponse>((message) =>
            {
                // This handler takes every response unless the current selection is in Broadcast
                // mode. A null SelectedFriends makes the test null != Broadcast, which is true, so
                // group creation runs.
                _viewModel.ExecuteGroupCreation(message);
            }, message => _viewModel.SelectedFriends?.Mode != SelectionMode.Broadcast);

           
            // Handlers are tried in the order they are registered, so this one only receives the
            // responses the filter above turns away.
            Receive<GroupCreationResponse>((message) =>
            {
                _viewModel.ExecuteBroadcastCreation(message);
            });

            // Receive the update about connection status
            Receive<SendConnectionResponse>((message) =>
            {
                // The connection flag from the reply is stored on the view model as it arrives.
                _viewModel.IsConnected = message.IsConnected;
            });

        }

        //Send Message
        private void SendMessageCommand(Friend friend, int vaporTime, MessageType msgType)
        {
            // Builds one Message for a single recipient from the view model's shared content.
            // Friend, SystemGroup and PrivateGroup go out as SendMessage, while broadcast lists go
            // out as SendBroadcastMessage.
            Message message = null;

            // Trim the first \n in string. The material editor displays a space for 'Enter Keyboard' text.
            if (msgType.HasFlag(MessageType.Text))
            {
                if (_viewModel.SharedContent.Contains("\n"))
                {
                    var delIndex = _viewModel.SharedContent.IndexOf('\n');
                    // Only content that starts with a newline is trimmed, and TrimStart removes
                    // every leading newline. For example, "\n\nhi" becomes "hi", while "hi\nthere"
                    // is left unchanged.
                    if (delIndex == 0)
                    {
                        // The trimmed text is written back to the view model, so later recipients
                        // in the same sharing loop get the trimmed content too.
                        _viewModel.SharedContent = _viewModel.SharedContent.TrimStart('\n');
                    }
                }
            }
           
            switch (friend.FriendType)
            {
                case FriendType.Friend:
                    // Each message gets two new GUIDs and the current UTC time, and starts as
                    // Unsent. Friends pass null in the group slot, while both group types pass
                    // their UserId there.
                    message = new Message(
                    Guid.NewGuid().ToString(),
                    ActorSystemRefs.ActiveAccount,
                    friend.UserId,
                    _viewModel.SharedContent,
                    msgType,
                    DateTimeOffset.UtcNow.UtcDateTime,
                    Guid.NewGuid().ToString(),
                    vaporTime,
                    false,
                    string.Empty,
                    null,
                    MessageStatus.Unsent);
                    break;

                case FriendType.SystemGroup:
                    message = new Message(
                   Guid.NewGuid().ToString(),
                   ActorSystemRefs.ActiveAccount,
                   friend.UserId,
                   _viewModel.SharedContent,
                   msgType,
                   DateTimeOffset.UtcNow.UtcDateTime,
                   Guid.NewGuid().ToString(),
                   vaporTime,
                   false,
                   string.Empty,
                   friend.UserId,
                   MessageStatus.Unsent);
                    break;
                // Broadcast lists leave the method here through SendBroadcastMessage, already
                // marked Sent, and never reach the SendMessage below.
                case FriendType.Broadcast:
                    message = new Message(
                   Guid.NewGuid().ToString(),
                   ActorSystemRefs.ActiveAccount,
                   friend.UserId,
                   _viewModel.SharedContent,
                   msgType,
                   DateTimeOffset.UtcNow.UtcDateTime,
                   Guid.NewGuid().ToString(),
                   vaporTime,
                   false,
                   string.Empty,
                   null,
                   MessageStatus.Sent); 
                    ActorSystemRefs.AccountManager.Tell(new SendBroadcastMessage(message,friend.UserId));
                    return;
                case FriendType.PrivateGroup:
                    message = new Message(
                    Guid.NewGuid().ToString(),
                    ActorSystemRefs.ActiveAccount,
                    friend.UserId,
                    _viewModel.SharedContent,
                    msgType,
                    DateTimeOffset.UtcNow.UtcDateTime,
                    Guid.NewGuid().ToString(),
                    vaporTime,
                    false,
                    string.Empty,
                    friend.UserId,
                    MessageStatus.Unsent);
                    break;

            }
            // Friend, SystemGroup and PrivateGroup messages reach this point and go to the account
            // manager as SendMessage.
            ActorSystemRefs.AccountManager.Tell(new SendMessage(message));
        }



        /// <summary>
        /// Sends one file to one recipient. It records a send-file item, then tells the account
        /// manager a serialized FileMessage. groupId defaults to an empty string.
        /// </summary>
        public void SendFileMessage(Friend friend, string filePath, MessageType type, int evaporateTime, string groupId = "")
        {
            var fileName = Path.GetFileNameWithoutExtension(filePath);
            var extension = Path.GetExtension(filePath);

            // The size comes from the platform file service on ActorSystemRefs, read after the
            // copy so that it describes the file actually being sent.
            int fileSize = ActorSystemRefs.FileInfo.GetFileSize(filePath);

            // The three new ids are given both to CreateSendFileItem and to the FileMessage, which
            // ties the stored send item to the message.
            string notifyId = Guid.NewGuid().ToString();
            string messageId = Guid.NewGuid().ToString();
            string containerRefId = Guid.NewGuid().ToString();

            var accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            // The send item is created before the message is told to the account manager. The
            // message starts in FileWaitingToUpload status, with 0 as the value after the file
            // size.
            SharedUtils.CreateSendFileItem(filePath, messageId, containerRefId, friend.UserId, type, fileSize, null, notifyId);
            
            var fileMessage = new FileMessage(
                                messageId,
                                DateTime.UtcNow,
                                friend.UserId,
                                ActorSystemRefs.ActiveAccount,
                                accountSettings.DisplayName,
                                friend.DisplayName,
                                fileName,
                                containerRefId,
                                extension,
                                fileSize,
                                0,
                                MessageStatus.FileWaitingToUpload,
                                type,
                                notifyId,
                                null,
                                evaporateTime,
                                false,
                                string.Empty,
                                groupId);
            // The FileMessage is serialized so it can travel through the same SendMessage path as
            // text messages.
            var message = fileMessage.Serialize();
            ActorSystemRefs.AccountManager.Tell(new SendMessage(message));
        }
    }
}
