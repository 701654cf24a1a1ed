/*
 * Backs the group message status page. The constructor starts an actor on the synchronized
 * dispatcher and immediately tells it to load state. SelectMessageStatus records a message token
 * and asks the actor for that message's delivered status. The appear and disappear hooks subscribe
 * and unsubscribe the actor from message-status updates on the account manager. The three
 * observable collections are created empty here.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class GroupMessageStatusViewModel : BaseViewModel
    {
        /// <summary>
        /// A public field with no change notification. It holds the most recently chosen token and
        /// is written just before LoadGroupDeliveredStatus is told, so the token is passed through
        /// it rather than in the message.
        /// </summary>
        public string _messageToken;

        /// <summary>
        /// indexedTableItems and keys start out null; this class never assigns them.
        /// </summary>
        public Dictionary<string, List<GroupSeenInfo>> indexedTableItems;

        public string[] keys;

        ObservableCollection<GroupSeenInfo> groupmessageStatus;
        public ObservableCollection<GroupSeenInfo> GroupmessageStatus
        {
            get { return groupmessageStatus; }
            set { Set(() => GroupmessageStatus, ref groupmessageStatus, value); }
        }

        ObservableCollection<GroupSeenInfo> groupSeenList;
        public ObservableCollection<GroupSeenInfo> GroupSeenList
        {
            get { return groupSeenList; }
            set { Set(() => GroupSeenList, ref groupSeenList, value); }
        }

        ObservableCollection<GroupSeenInfo> groupDeliverdList;
        public ObservableCollection<GroupSeenInfo> GroupDeliverdList
        {
            get { return groupDeliverdList; }
            set { Set(() => GroupDeliverdList, ref groupDeliverdList, value); }
        }

        RelayCommand<string> selectMessageStatus;

        public GroupMessageStatusViewModel()
        {
            groupmessageStatus = new ObservableCollection<GroupSeenInfo>();

            groupSeenList = new ObservableCollection<GroupSeenInfo>();
            groupDeliverdList = new ObservableCollection<GroupSeenInfo>();

            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new GroupMessageStatusViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            // State is requested at construction, before OnAppearing has subscribed the actor, so
            // loading does not wait for the page to appear.
            Actor.Tell(GroupMessageStatusViewActorCommands.LoadStateData);
        }

        public RelayCommand<string> SelectMessageStatus
        {
            get
            {
                return selectMessageStatus
                    ?? (selectMessageStatus = new RelayCommand<string>(messagetoken =>
                                          {
                                              ExecuteSelectMessageStatusCommand(messagetoken);
                                          }));
            }
        }

        private void ExecuteSelectMessageStatusCommand(string messagetoken)
        {
            _messageToken = messagetoken;
            Actor.Tell(GroupMessageStatusViewActorCommands.LoadGroupDeliveredStatus);
        }

        public override void OnAppearing()
        {
            // Base runs first, then the subscription. OnDisappearing likewise calls base before
            // unsubscribing.
            base.OnAppearing();

            ActorSystemRefs.AccountManager.Tell(new SubscribeToMessageStatusInfo(Actor));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();

            ActorSystemRefs.AccountManager.Tell(new UnSubscribeToMessageStatusInfo(Actor));
        }
    }
}
