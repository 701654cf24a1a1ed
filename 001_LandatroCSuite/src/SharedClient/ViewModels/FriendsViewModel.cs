/*
 * Holds a friend picker's state: the friends list, a filter string, a forward dictionary, group
 * members, selection mode and the growing list of picked friends. A FriendsViewActor on the
 * synchronized dispatcher is created with this view model and receives filter changes and state
 * loads as commands. Picking results go to the Parent actor passed to the constructor: single
 * conversation or voice call, a finished selection, and group-creation responses. Select and
 * Deselect commands build up the picks, and CheckDoneEnabled turns their count and the mode into
 * DoneEnabled. While shown, the actor is subscribed to friend updates through the account manager.
 */
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Akka.Actor.ActorRefs;

namespace Landatro.CSuite.SharedClient.ViewModels
{
  public class FriendsViewModel : BaseViewModel
  {
    private Errors response;

    private bool broadCastResponce;
    private ObservableCollection<Friend> friendsList;
    private string friendsFilter;

    private GroupCreationResponse groupCreationDetails;
    /// <summary>
    /// Maps string keys to friend collections. It starts empty in the constructor.
    /// </summary>
    private Dictionary<string, ObservableCollection<Friend>> _forwardFriendsList;

    public ObservableCollection<Friend> FriendsList
    {
      get { return this.friendsList; }
      set
      {
        this.Set(ref this.friendsList, value);
      }
    }

    public string FriendsFilter
    {
      get { return this.friendsFilter; }
      set { this.Set(ref this.friendsFilter, value); }
    }

    public Dictionary<string, ObservableCollection<Friend>> ForwardFriendsList
    {
      get { return _forwardFriendsList; }
      set
      {
        this.Set(ref this._forwardFriendsList, value);
      }
    }

    private ObservableCollection<Friend> groupmembersList;
    public ObservableCollection<Friend> GroupMembersList
    {
      get { return this.groupmembersList; }
      set
      {
        this.Set(ref this.groupmembersList, value);
      }
    }

    private Core.SelectionMode selectionMode;
    public Core.SelectionMode SelectionMode
    {
      get { return this.selectionMode; }
      set { this.Set(ref this.selectionMode, value); }
    }

    public Errors Response
    {
      get { return this.response; }
      // Every reply is told, a success (None) too, though the starting value is None as well.
      set { this.response = value; base.RaisePropertyChanged(nameof(this.Response)); }
    }

    public bool BroadCastResponce
    {
      get { return this.broadCastResponce; }
      // The change is raised under Response's name, not its own, with broadcast off. A binding to
      // BroadCastResponce is therefore not notified, and Response listeners are.
      set { this.Set(ref this.broadCastResponce, value, false, nameof(this.Response)); }
    }

    public GroupCreationResponse GroupCreationDetails
    {
      get { return this.groupCreationDetails; }
      set
      {
        this.Set(ref this.groupCreationDetails, value);
      }
    }
    public bool IsMultiSelectEnabled { get; private set; }

    public bool IsGroupsAllowed { get; private set; }

    public IActorRef Parent { get; private set; }

    /// <summary>
    /// multiSelect and groupSelect are only stored, as flags with private setters. Parent receives
    /// every selection, call and group-creation result this view model sends.
    /// </summary>
    public FriendsViewModel(IActorRef parent, bool multiSelect = false, bool groupSelect = true)
    {

      this.friendsList = new ObservableCollection<Friend>();
      // This is the filter in force until a SelectFriendsOption pick replaces it.
      this.friendsFilter = "People";
      this._forwardFriendsList = new Dictionary<string, ObservableCollection<Friend>>();
      this.groupmembersList = new ObservableCollection<Friend>();
      this.response = Errors.None;

      Parent = parent;

      this.IsMultiSelectEnabled = multiSelect;

      this.IsGroupsAllowed = groupSelect;

      Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new FriendsViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
    }

    public bool IsCheckable { get; set; }

    // Used for Grouping selected Friends falg
    private List<Friend> existedFriendList;
    /// <summary>
    /// FilterSelectedFriends reads this list. It is never initialised here, so it must be set
    /// before that method runs.
    /// </summary>
    public List<Friend> ExistedFriendList
    {
      get { return existedFriendList; }
      set { Set(ref existedFriendList, value); }
    }

    bool doneEnabled;
    public bool DoneEnabled
    {
      get { return doneEnabled; }
      set { Set(ref doneEnabled, value); }
    }

    /// <summary>
    /// Rules: ForwardMessage is always enabled; GroupCall, a share and adding group members need at
    /// least one pick; any mode is enabled with two or more. For example, one pick in GroupCall
    /// enables Done, but one pick in other modes does not.
    /// </summary>
    public bool CheckDoneEnabled(Core.SelectionMode mode)
    {
      try
      {
        // SelectedFriendInfoList stays null until the first pick. The first Count read then
        // throws, so false is returned, in ForwardMessage mode as well.
        if (SelectedFriendInfoList.Count >= 2 || mode == Core.SelectionMode.ForwardMessage ||
            ((mode == Core.SelectionMode.GroupCall || mode == Core.SelectionMode.ShareContentContact || mode == Core.SelectionMode.AddGroupContacts) && SelectedFriendInfoList.Count >= 1))
        {
          DoneEnabled = true;
        }
        else
        {
          DoneEnabled = false;
        }
        return DoneEnabled;
      }
      catch (Exception)
      {
        // Any exception yields false and leaves DoneEnabled at its previous value.
        return false;
      }
    }

    // Track & manage all selected friends
    List<SelectedFriendInfo> selectedFriendInfoList;
    /// <summary>
    /// Starts null. SelectFriendCommand creates the list on the first pick, and
    /// DeselectFriendCommand assumes it already exists.
    /// </summary>
    public List<SelectedFriendInfo> SelectedFriendInfoList
    {
      get { return selectedFriendInfoList; }
      set { Set(ref selectedFriendInfoList, value); }
    }

    private RelayCommand<SelectedFriendInfo> startConversationCommand;
    public RelayCommand<SelectedFriendInfo> StartConversationCommand
    {
      get
      {
        return this.startConversationCommand
               ?? (this.startConversationCommand = new RelayCommand<SelectedFriendInfo>(
                   selectedFriendInfo =>
                   {
                     ExecuteStartConversationCommand(selectedFriendInfo);
                   }));
      }
    }

    void ExecuteStartConversationCommand(SelectedFriendInfo selectedFriendInfo)
    {
      // A single pick is wrapped in a one-item list with mode None and an empty third argument.
      // This is the same message type SelectionDoneCommand forwards.
      Parent.Tell(new SelectedFriends(new List<SelectedFriendInfo> { selectedFriendInfo }, Core.SelectionMode.None, ""));
    }

    private RelayCommand<SelectedFriendInfo> startVoiceCallCommand;
    public RelayCommand<SelectedFriendInfo> StartVoiceCallCommand
    {
      get
      {
        return this.startVoiceCallCommand
               ?? (this.startVoiceCallCommand = new RelayCommand<SelectedFriendInfo>(
                   selectedFriendInfo =>
                   {
                     ExecuteStartVoiceCommand(selectedFriendInfo);
                   }));
      }
    }

    void ExecuteStartVoiceCommand(SelectedFriendInfo selectedFriendInfo)
    {
      // Same shape as a conversation request, but with mode StartVoiceCall.
      Parent.Tell(new SelectedFriends(new List<SelectedFriendInfo> { selectedFriendInfo }, Core.SelectionMode.StartVoiceCall, ""));
    }

    private RelayCommand<SelectedFriendInfo> selectFriendCommand;
    public RelayCommand<SelectedFriendInfo> SelectFriendCommand
    {
      get
      {
        return this.selectFriendCommand
               ?? (this.selectFriendCommand = new RelayCommand<SelectedFriendInfo>(
                   (selectedFriendInfo) =>
                   {
                     if (SelectedFriendInfoList == null)
                     {
                       SelectedFriendInfoList = new List<SelectedFriendInfo>();
                     }
                     // There is no duplicate check. Picking the same friend twice adds two
                     // entries, so Count becomes 2 and Done is enabled in every mode.
                     SelectedFriendInfoList.Add(selectedFriendInfo);
                   }));
      }
    }

    private RelayCommand<SelectedFriendInfo> deselectFriendCommand;
    public RelayCommand<SelectedFriendInfo> DeselectFriendCommand
    {
      get
      {
        return this.deselectFriendCommand
               ?? (this.deselectFriendCommand = new RelayCommand<SelectedFriendInfo>(
                   (selectedFriendInfo) =>
                   {
                     // Removes every entry with that FriendId, so a doubled pick goes in one call.
                     // It throws if nothing was ever picked and the list is still null.
                     SelectedFriendInfoList.RemoveAll(x => x.FriendId == selectedFriendInfo.FriendId);
                   }));
      }
    }



    private RelayCommand<SelectedFriends> selectionDoneCommand;
    public RelayCommand<SelectedFriends> SelectionDoneCommand
    {
      get
      {
        return this.selectionDoneCommand
               ?? (this.selectionDoneCommand = new RelayCommand<SelectedFriends>(
                   (selectedFriends) =>
                   {
                     ExecuteSelectionDoneCommand(selectedFriends);
                   }));
      }
    }

    private RelayCommand<string> profileFullViewCommand;
    public RelayCommand<string> ProfileFullViewCommand
    {
      get
      {
        return this.profileFullViewCommand
               ?? (this.profileFullViewCommand = new RelayCommand<string>(
                   friendId =>
                   {
                     ExecuteProfileFullViewCommand(friendId);
                   }));
      }
    }

    private void ExecuteProfileFullViewCommand(string friendId)
    {
      // Navigation only, with the friend id as the page parameter.
      ActorSystemRefs.Navigation.NavigateTo("ProfileFullPage", new[] { friendId });
    }

    private void ExecuteSelectionDoneCommand(SelectedFriends selectedFriends)
    {
      // The SelectedFriends built by the view is forwarded unchanged. SelectedFriendInfoList is
      // neither read nor cleared here.
      Parent.Tell(selectedFriends);
    }

    public void FilterSelectedFriends()
    {

      // Compares every friend with every existing friend by UserId, so 20 friends and 5 existing
      // ones mean 100 comparisons. Matches are marked selected and others are left as they are,
      // never cleared. The loop throws if ExistedFriendList or FriendsList is null.
      foreach (var myobj in FriendsList)
      {
        foreach (var myFriends in ExistedFriendList)
        {
          if (myobj.UserId == myFriends.UserId)
          {
            myobj.IsSelected = true;
          }
        }
      }
    }

    private RelayCommand<string> selectFriendsOptionCommand;
    public RelayCommand<string> SelectFriendsOptionCommand
    {
      get
      {
        return this.selectFriendsOptionCommand
               ?? (this.selectFriendsOptionCommand =
                   new RelayCommand<string>(
                       selectedOption =>
                       {
                         this.ExecuteSelectFriendsOptionCommand(selectedOption);
                       }));
      }
    }

    private void ExecuteSelectFriendsOptionCommand(string selectedOption)
    {
      // The filter is stored before the command goes out, so the new value is already on the view
      // model when the actor gets SelectFriendOption. The command carries no payload.
      FriendsFilter = selectedOption;
      Actor.Tell(FriendsViewActorCommands.SelectFriendOption);
    }

    private RelayCommand<string> forwardMsgChatConversationCommand;
    public RelayCommand<string> ForwardMsgChatConversationCommand
    {
      get
      {
        return this.forwardMsgChatConversationCommand
               ?? (this.forwardMsgChatConversationCommand =
                   new RelayCommand<string>(
                       friendId =>
                       {
                         this.ExecuteForwardMsgChatConversationCommand(friendId);
                       }));
      }
    }

    private void ExecuteForwardMsgChatConversationCommand(string friendId)
    {
      // Opens the conversation page directly for the friend id, without going through Parent or
      // the actor.
      ActorSystemRefs.Navigation.NavigateTo("ConversationPage", new[] { friendId });
    }

    public void GroupCreatedResponse(GroupCreationResponse response)
    {
      // Group-creation results are passed up to Parent, not kept; GroupCreationDetails is not set
      // here.
      Parent.Tell(response);
    }

    public override void OnAppearing()
    {
      // Subscribes before asking for state, and base.OnAppearing runs last, the reverse of
      // FilesViewModel's order.
      ActorSystemRefs.AccountManager.Tell(new SubscribeToFriends(Actor));
      Actor.Tell(FriendsViewActorCommands.LoadStateData);
      base.OnAppearing();
    }

    public override void OnDisappearing()
    {
      // Unsubscribes the same Actor reference that OnAppearing subscribed, then calls the base.
      ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromFriends(Actor));
      base.OnDisappearing();
    }
  }
}
