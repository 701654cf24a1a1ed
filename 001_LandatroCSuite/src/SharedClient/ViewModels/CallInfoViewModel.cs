/*
 * Backs a call-detail screen by holding the call log entries and the selected entry, and by
 * exposing commands to reload, redial one friend, redial a conference, open a chat or open a
 * profile page. The constructor creates a CallInfoViewActor bound to this instance, and loading is
 * handed to that actor by telling it LoadStateData. OnAppearing subscribes the actor to voice call
 * log updates from the account manager and then requests a load, and OnDisappearing unsubscribes
 * it. Both call commands open the dialing page modally first, then ask the VoIP call manager actor
 * to place the call under the same generated call id.
 */
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class CallInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Created empty in the constructor, so a binding reads an empty collection rather than
        /// null before the first load.
        /// </summary>
        private ObservableCollection<VoiceCallLog> callInfoList;
        public ObservableCollection<VoiceCallLog> CallInfoList
        {
            get { return callInfoList; }
            set
            {
                // MVVM Light's Set raises PropertyChanged only when the new value differs from the
                // stored one, so assigning the same collection again notifies nothing.
                Set(() => CallInfoList, ref callInfoList, value);
            }
        }

        private VoiceCallLog selectedLogItem;
        public VoiceCallLog SelectedLogItem
        {
            get { return selectedLogItem; }
            set
            {
                Set(() => SelectedLogItem, ref selectedLogItem, value);
            }
        }

        public CallInfoViewModel()
        {
            callInfoList = new ObservableCollection<VoiceCallLog>();
            // The actor gets this instance in its constructor, so it can write results back here.
            // The synchronized dispatcher makes Akka.NET run its messages on the synchronization
            // context current at creation, which is the UI thread when the view model is built
            // there.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new CallInfoViewActor(this))
                .WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        private RelayCommand loadCallInfoListCommand;

        public RelayCommand LoadCallInfoListCommand
        {
            get
            {
                // Built lazily on first read and then cached, so every binding shares one command
                // instance.
                return loadCallInfoListCommand ??
                    (loadCallInfoListCommand = new RelayCommand(
                    () => { ExecuteLoadCallInfoListCommandd(); }));
            }
        }

        private void ExecuteLoadCallInfoListCommandd()
        {
            Actor.Tell(CallInfoViewActorCommands.LoadStateData);
        }

        private RelayCommand<string> profileFullViewCommand;

        public RelayCommand<string> ProfileFullViewCommand
        {
            get
            {
                return profileFullViewCommand ??
                    (profileFullViewCommand = new RelayCommand<string>(
                    (string profilePath) => { ExecuteProfileFullViewCommand(profilePath); }));
            }
        }

        private void ExecuteProfileFullViewCommand(string profilePath)
        {
            // Opens the profile page by name with no navigation parameters.
            ActorSystemRefs.Navigation.NavigateTo("ProfileFullPage");
        }

        private RelayCommand<string> makeCallCommand;

        public RelayCommand<string> MakeCallCommand
        {
            get
            {
                return makeCallCommand ??
                    (makeCallCommand = new RelayCommand<string>(
                    (string friendId) => { ExecuteMakeCallCommand(friendId); }));
            }
        }

        private void ExecuteMakeCallCommand(string friendId)
        {
            // Any exception from the lookup, navigation or tell is caught and dropped, so the
            // command never throws back into the view.
            try
            {
                // The lookup is scoped to the active account, and an unknown friend id ends the
                // method without navigating or calling.
                var _friend = RealmDatabase.GetFriend(friendId, ActorSystemRefs.ActiveAccount);
                if (_friend != null)
                {
                    // One fresh GUID ties the dialing page and the MakeCall message to the same
                    // call.
                    var dynamicCallId = Guid.NewGuid().ToString();
                    // Parameters are passed positionally: recipient list, display name, call id
                    // and call type, opened modally over the current page.
                    ActorSystemRefs.Navigation.NavigateTo("DialingPage",
                              new object[] { new List<string> { friendId }, _friend.DisplayName, dynamicCallId, VoiceCallType.Friend },
                              NavigationType.Modally);


                    // The friend's dialing number and the active account travel with the request,
                    // and the remaining string arguments are left empty for a one-to-one call.
                    ActorSystemRefs.VoipCallManagerActor.Tell(new MakeCall(new List<string> { friendId },
                          _friend.DisplayName, false, VoiceCallType.Friend, _friend.DialingNumber,
                          string.Empty, dynamicCallId, ActorSystemRefs.ActiveAccount, string.Empty));
                }
            }
            catch (Exception)
            {

            }
        }

        private RelayCommand<VoiceCallLog> makeConferenceCallCommand;

        public RelayCommand<VoiceCallLog> MakeConferenceCallCommand
        {
            get
            {
                return makeConferenceCallCommand ??
                    (makeConferenceCallCommand = new RelayCommand<VoiceCallLog>(
                    (VoiceCallLog callLog) => { ExcuteMakeConferenceCallCommand(callLog); }));
            }
        }

        private void ExcuteMakeConferenceCallCommand(VoiceCallLog callLog)
        {
            var FriendList = new List<string>();

            // The log's ReciverId is forwarded as the last MakeCall argument.
            var SenderId = callLog.ReciverId;
            var displaynames = string.Empty;
            // Fetches the recipients recorded for this call's VoiceCallSid under the active
            // account.
            List<Recipent> ls = RealmDatabase.GetConferenceVoiceCallLogItem(ActorSystemRefs.ActiveAccount,
                callLog.VoiceCallSid);
            foreach (var l in ls)
            {
                // The active account is skipped, and recipients who are not its friends are
                // dropped, so FriendList and displaynames hold the same people in the same order.
                if (l.RecipentId != ActorSystemRefs.ActiveAccount)
                {
                    var _friend = RealmDatabase.GetFriend(l.RecipentId, ActorSystemRefs.ActiveAccount);
                    if (_friend != null)
                    {
                        FriendList.Add(l.RecipentId);
                        displaynames += _friend.DisplayName + ",";
                    }
                }

            }

            // Each name is added with a trailing comma, and the last one is trimmed, so "Ann,"
            // then "Bob," yields "Ann,Bob".
            if (!string.IsNullOrEmpty(displaynames))
            {
                displaynames = displaynames.TrimEnd(',');
            }

            // When no recipient qualifies, navigation and the call request still go ahead with an
            // empty list and empty names.
            var DynamicCallID = Guid.NewGuid().ToString();
            ActorSystemRefs.Navigation.NavigateTo("DialingPage",
                       new object[] { FriendList, displaynames, DynamicCallID, VoiceCallType.Multiple },
                       NavigationType.Modally);

            var userSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            var _MySettings = userSettings.VoiceUserId;
            if (!string.IsNullOrEmpty(_MySettings))
            {
                // Every 'e' in the stored voice user id becomes 'c' before the id is sent as the
                // fifth MakeCall argument. A null or empty id is passed on unchanged.
                _MySettings = _MySettings.Replace('e', 'c');
            }

            ActorSystemRefs.VoipCallManagerActor.Tell(new MakeCall(FriendList, displaynames, false,
                   VoiceCallType.Multiple, _MySettings, displaynames, DynamicCallID,
                   ActorSystemRefs.ActiveAccount, SenderId));

        }

        private RelayCommand<string> messagetoParticipantCommand;

        public RelayCommand<string> ChatUserCommand
        {
            get
            {
                return messagetoParticipantCommand ??
                    (messagetoParticipantCommand = new RelayCommand<string>(
                    (string frnd) => { ExecuteChatUserCommand(frnd); }));
            }
        }
        /// <summary>
        /// Opens the conversation for the given friend id with NavigationType.None rather than
        /// modally.
        /// </summary>
        private void ExecuteChatUserCommand(string friendId)
        {
            ActorSystemRefs.Navigation.NavigateTo("ConversationPage", new object[] { friendId }, NavigationType.None);
        }

        public override void OnAppearing()
        {
            // Subscribing before the load request means updates that arrive after the load still
            // reach the actor.
            ActorSystemRefs.AccountManager.Tell(new SubscribeToVoiceCallLog(Actor));
            Actor.Tell(CallInfoViewActorCommands.LoadStateData);
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            // Drops the subscription so the actor stops receiving voice call log updates while the
            // page is hidden.
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromVoiceCallLog(Actor));
            base.OnDisappearing();
        }
    }
}
