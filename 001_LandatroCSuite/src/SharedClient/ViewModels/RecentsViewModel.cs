/*
 * Backs the recents page and forwards most work to a RecentsViewActor created on the synchronized
 * dispatcher. Unlike the other view models, the constructor sends no load request. Loading starts
 * in OnAppearing, which also subscribes the actor to recents updates from the account manager;
 * OnDisappearing removes that subscription. Changing the filter or calling sortRecents sends
 * LoadStateData again. Commands that start a conversation or friend selection check IsBusy and
 * send their message inside BusyContext.
 */
using System;
using Landatro.CSuite.SharedClient.UIViewActors;
using Akka.Actor;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.Core;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    /// <summary>
    /// Handles ViewModel operations for the Recents page.
    /// </summary>
    public class RecentsViewModel : BaseViewModel
    {
        ObservableCollection<RecentActivity> recentsList;
        /// <summary>
        /// Gets or sets the recents list
        /// </summary>
        /// <value>The recents list</value>
        public ObservableCollection<RecentActivity> RecentsList
        {
            get { return recentsList; }
            set { Set(nameof(RecentsList), ref recentsList, value); }
        }
        public RecentsViewModel()
        {
            // The list starts as an empty collection, so bindings have a collection before the
            // first load. The filter defaults to "All".
            recentsList = new ObservableCollection<RecentActivity>();
            recentsFilter = "All";
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new RecentsViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        bool isConnected;
        public bool IsConnected
        {
            get => isConnected;
            set
            {
                // This setter raises PropertyChanged on every assignment, even when the value is
                // unchanged, unlike the Set-based properties.
                isConnected = value;
                RaisePropertyChanged("IsConnected");
            }
        }
        RecentActivity selectedRecentItem;
        /// <summary>
        /// Gets or sets the SelectedRecentItem
        /// </summary>
        /// <value>The SelectedRecentItem</value>
        public RecentActivity SelectedRecentItem
        {
            get { return selectedRecentItem; }
            set { Set(nameof(SelectedRecentItem), ref selectedRecentItem, value); }
        }

        String recentsFilter;
        /// <summary>
        /// Gets or sets the RecentsFilter
        /// </summary>
        /// <value>The RecentFilter</value>
        public string RecentsFilter
        {
            get { return recentsFilter; }
            set { Set(nameof(RecentsFilter), ref recentsFilter, value); }
        }

        int _selectedSegment;
        public int SelectedSegment
        {
            get
            {
                return _selectedSegment;
            }

            set
            {
                // Only the value is stored and no change notification is raised, so a change made
                // from code does not refresh bindings.
                if (_selectedSegment != value)
                {
                    _selectedSegment = value;
                }
            }
        }

        /// <summary>
        /// Handles viewModel operations for the StartConversation.
        /// </summary>
        RelayCommand<RecentActivity> startConversationCommand;
        public RelayCommand<RecentActivity> StartConversationCommand
        {
            get
            {
                return startConversationCommand ?? (startConversationCommand = new RelayCommand<RecentActivity>(
                    (recentItem) =>
                    {
                        ExecuteStartConversationCommand(recentItem);
                    }));
            }
        }

        /// <summary>
        /// Navigates user to the StartConversation.
        /// </summary>
        void ExecuteStartConversationCommand(RecentActivity recentItem)
        {
            SelectedRecentItem = recentItem;
            // The selection is set before this check, so a tap while busy still changes
            // SelectedRecentItem but sends no second StartConversation.
            if (IsBusy) { return; }
            // Tell returns without waiting, so the busy scope covers only the sending of the
            // message.
            using (BusyContext())
            {
                Actor.Tell(RecentsViewActorCommands.StartConversation);
            }
        }

        RelayCommand<List<RecentActivity>> deleteMsgsCommand;
        /// <summary>
        /// Handles viewModel operations for delete messages.
        /// </summary>
        public RelayCommand<List<RecentActivity>> DeleteMsgsCommand
        {
            get
            {
                return deleteMsgsCommand ?? (deleteMsgsCommand = new RelayCommand<List<RecentActivity>>(
                    (deletemsgs) =>
                    {
                        ExecutedeleteMsgsCommand(deletemsgs);
                    }));
            }
        }

        /// <summary>
        /// Sends copies of the messages to delete to the actor.
        /// </summary>
        void ExecutedeleteMsgsCommand(List<RecentActivity> deleteMsgs)
        {
            // A null list is ignored. An empty list still sends an empty list to the actor.
            if (deleteMsgs != null)
            {
                // The actor receives a new list built from the Clone results, not the list object
                // passed in by the view.
                var list = new List<RecentActivity>();
                foreach (RecentActivity item in deleteMsgs)
                {
                    list.Add(item.Clone());
                }
                Actor.Tell(list);
            }
        }

        /// <summary>
        /// Handles viewModel operations for profile full view from Recents.
        /// </summary>
        RelayCommand<string> profileFullViewCommand;
        public RelayCommand<string> ProfileFullViewCommand
        {
            get
            {
                return profileFullViewCommand ?? (profileFullViewCommand = new RelayCommand<string>(
                    (friendId) =>
                    {
                        ExecuteProfileFullViewCommand(friendId);
                    }));
            }
        }

        /// <summary>
        /// Select Recents Option Command for Handling ViewModel operations
        /// </summary>
        RelayCommand<string> selectRecentsOptionCommand;
        public RelayCommand<string> SelectRecentsOptionCommand
        {
            get
            {
                return selectRecentsOptionCommand ?? (selectRecentsOptionCommand = new RelayCommand<string>(
                    (option) =>
                    {
                        ExecuteSelectRecentsOptionCommand(option);
                    }));
            }
        }

        /// <summary>
        /// Execute SelectRecentsOptionCommand
        /// </summary>
        /// <param name="selectedOption"></param>
        void ExecuteSelectRecentsOptionCommand(string selectedOption)
        {
            // The filter is stored before the reload request is sent, so it is already set when
            // the actor gets LoadStateData.
            RecentsFilter = selectedOption;
            Actor.Tell(RecentsViewActorCommands.LoadStateData);
        }

        /// <summary>
        /// Navigates user to Profile Full View Page.
        /// </summary>
        void ExecuteProfileFullViewCommand(string friendId)
        {
            // The friend id is the only navigation parameter passed to the full profile page.
            ActorSystemRefs.Navigation.NavigateTo("ProfileFullPage", new object[] { friendId }, NavigationType.None);
        }

        /// <summary>
        /// Handles viewModel operations for navigating to friends from Recents.
        /// </summary>
        RelayCommand<SelectionMode> navigateToFriendsCommand;
        public RelayCommand<SelectionMode> NavigateToFriendsCommand
        {
            get
            {
                return navigateToFriendsCommand ?? (navigateToFriendsCommand = new RelayCommand<SelectionMode>(
                    (mode) =>
                    {
                        ExecuteNavigateToFriendsCommand(mode);
                    }));
            }
        }

        /// <summary>
        /// Work with selected friends.
        /// </summary>
        void ExecuteNavigateToFriendsCommand(SelectionMode mode)
        {
            if (IsBusy) { return; }
            using (BusyContext())
            {
                // The selection mode travels in the message. NavigateTo below takes the same mode
                // and opens the friends page.
                Actor.Tell(new SelectFriendsCommand(mode));
            }
        }

        /// <summary>
        /// Navigate to friends list on part of discussion with selected friends.
        /// </summary>
        /// <param name="mode">selection mode</param>
        public void NavigateTo(SelectionMode mode)
        {
            // This actor's reference is passed along with the mode, so the friends page receives
            // the recents actor.
            ActorSystemRefs.Navigation.NavigateTo("FriendsPage", new object[] { Actor, mode }, NavigationType.None);
        }

        public override void OnAppearing()
        {
            // The subscription is sent before the load request. The two messages go to different
            // actors, so this code does not fix the order in which they are handled.
            ActorSystemRefs.AccountManager.Tell(new SubscribeToRecents(Actor));
            Actor.Tell(RecentsViewActorCommands.LoadStateData);
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            // This undoes the subscription made in OnAppearing, so showing and hiding the page
            // repeatedly does not pile up subscriptions.
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromRecents(Actor));
            base.OnDisappearing();
        }

        public void sortRecents()
        {
            // Only a fresh load is requested. Any ordering of RecentsList comes from how the actor
            // loads it.
            Actor.Tell(RecentsViewActorCommands.LoadStateData);
        }
    }
}
