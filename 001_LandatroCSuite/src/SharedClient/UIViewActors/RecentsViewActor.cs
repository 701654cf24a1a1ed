/*
 * Drives the recents screen as an Akka actor that owns a RecentsViewModel and keeps its
 * RecentsList in step with the local Realm store and with messages from the account manager. The
 * constructor registers every handler through Ready, and they all work on the shared view model.
 * Handlers rebuild the list, with an optional "Groups" filter, or patch it in place by user name.
 * Removals and read-state changes are reported to ActorSystemRefs.AccountManager, and some
 * handlers move to the conversation page through the navigation service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Akka.Dispatch;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Helpers;
using System.Collections.ObjectModel;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class RecentsViewActor : ReceiveActor
    {
        private readonly RecentsViewModel _viewModel;

        /// <summary>
        /// The view model is kept for the actor's lifetime, and each handler below reads from or
        /// writes to it.
        /// </summary>
        public RecentsViewActor(RecentsViewModel viewModel)
        {
            _viewModel = viewModel;

            Ready();
        }

        private void Ready()
        {
            Receive<RecentsViewActorCommands>(command =>
            {
                if (command == RecentsViewActorCommands.LoadStateData)
                {                    
                        // Entries are ordered newest first by ItemLastmodifiedTime, and both
                        // branches below keep that order.
                        var recenActivityItems = RealmDatabase.GetRecenActivityItems(ActorSystemRefs.ActiveAccount).ToList()
                            .OrderByDescending(f => f.ItemLastmodifiedTime);                        

                    // With the "Groups" filter, each recent entry's user name is looked up as a
                    // friend, and only entries whose friend is a Group are kept. A null or any
                    // other filter shows every entry.
                    if (_viewModel.RecentsFilter != null && _viewModel.RecentsFilter.Equals("Groups"))
                    {
                        var recentList = new ObservableCollection<RecentActivity>();
                        foreach (var item in recenActivityItems)
                        {
                            var friend = RealmDatabase.GetFriend(item.UserName, ActorSystemRefs.ActiveAccount);
                            if (friend.FriendType == FriendType.Group)
                            {
                                var RecentActivity = recenActivityItems.Where(f => f.UserName == item.UserName).First();
                                recentList.Add(RecentActivity);
                            }
                        }
                        // The whole collection is replaced rather than edited, so the view gets
                        // one new list instead of many change events.
                        _viewModel.RecentsList = recentList;
                    }
                    else
                    {
                        _viewModel.RecentsList = new ObservableCollection<RecentActivity>(recenActivityItems);
                    }

                   
                }
                if (command == RecentsViewActorCommands.StartConversation)
                {
                    RecentActivity recentMessage = _viewModel.SelectedRecentItem;
                    // The entry's dirty state is cleared for its user name and type before any
                    // navigation. This happens for every item type, even though only Message items
                    // open a page.
                    ActorSystemRefs.AccountManager.Tell(new RemoveDirtyRecents(recentMessage.UserName, recentMessage.RecentItemType));
                    switch (recentMessage.RecentItemType)
                    {
                        case RecentActivityType.Message:
                            ActorSystemRefs.Navigation.NavigateTo("ConversationPage", new object[] { recentMessage.UserName }, NavigationType.None);
                            break;
                    }

                }
            });

            Receive<RecentActivityList>(recents =>
            {
                // Before the incoming list is shown, the entry whose user name equals the active
                // account is dropped, so the user never sees a recent entry for themself.
                recents.Items.Remove(recents.Items.SingleOrDefault(i => i.UserName == ActorSystemRefs.ActiveAccount));
                _viewModel.RecentsList = recents.Items;
            });

            Receive<RecentsUpdated>(message =>
            {
                var db = RealmDatabase.GetInstance(ActorSystemRefs.ActiveAccount);
                //Using realm db
                var recent = db.All<Friend>().Where(x => x.UserId == message.UserName).SingleOrDefault();
                var newItem = db.All<RecentActivity>().Where(x => x.UserName == message.UserName).FirstOrDefault();
                var oldItem = _viewModel.RecentsList.FirstOrDefault(x => x.UserName == message.UserName);
                // This is an upsert keyed by user name. A missing row is appended to the end, and
                // an existing row is replaced at its old index so its position stays the same. If
                // the store has no row, nothing changes.
                if (oldItem == null && newItem != null)
                {
                    _viewModel.RecentsList.Add(newItem);
                }
                else if (newItem != null && (oldItem != null))
                {
                    var oldIndex = _viewModel.RecentsList.IndexOf(oldItem);
                    _viewModel.RecentsList[oldIndex] = newItem;
                }
               
            });

            Receive<List<RecentActivity>>(message =>
            {
                // For each user name in the message, the first matching row is removed from the
                // view. The same list is then passed to the account manager so the stored entries
                // are deleted too.
                foreach (var msg in message)
                {
                    var item = _viewModel.RecentsList.FirstOrDefault(x => x.UserName == msg.UserName);
                    if (item != null) _viewModel.RecentsList.Remove(item);
                }
                ActorSystemRefs.AccountManager.Tell(new DeleteRecents(message));
            });

            Receive<SelectFriendsCommand>(message =>
            {
                _viewModel.NavigateTo(message.SelectionMode);
            });

            // The fully qualified name selects the SharedClient SelectedFriends message type.
            Receive<Landatro.CSuite.SharedClient.Messages.SelectedFriends>(message =>
            {
                if (message.Items != null)
                {
                    switch (message.Mode)
                    {
                        case SelectionMode.New:
                            // In New mode only the first selected friend is used, and the
                            // navigation stack is cleared so going back does not return to the
                            // selection screen.
                            ActorSystemRefs.Navigation.NavigateTo("ConversationPage", new object[] { message.Items[0].FriendId }, NavigationType.ClearStack);
                            break;
                    }
                }
                
            });
        }
    }
}
