/*
 * Fills a FriendsViewModel with contact lists read from the local Realm database for the active
 * account, shaped by the view model's SelectionMode and FriendsFilter. A LoadStateData command
 * builds the list for the current mode and caches it in friendList. A later SelectFriendOption
 * command filters that cached list by the filter text, so it does nothing until a load has cached
 * one. FriendsList, FriendsUpdated and SwitchAccount messages replace the list outright. Group
 * creation, group info and broadcast-clear messages update the view model's Response.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using GalaSoft.MvvmLight.Views;
using Realms;
using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
	public class FriendsViewActor : ReceiveActor
	{
		private readonly FriendsViewModel _viewModel;
		/// <summary>
		/// Cached result of the last LoadStateData in a list-building mode; stays null until then,
		/// and GroupApproval loads leave it unchanged.
		/// </summary>
		private List<Friend> friendList;
		/// <inheritdoc />
		/// <summary>
		///     Initializes a new instance of the <see cref="FriendsViewActor" /> class.
		/// </summary>
		/// <param name="viewModel">The view model.</param>
		public FriendsViewActor(FriendsViewModel viewModel)
		{
			_viewModel = viewModel;
			Ready();
		}
		/// <summary>
		///     Readies this instance.
		/// </summary>
		private void Ready()
		{
			Receive<FriendsViewActorCommands>(Handle);
			Receive<FriendsList>(friends =>
			{
				// Drops the active account's own entry; SingleOrDefault throws if more than one
				// item carries that user id.
				friends.Items.Remove(friends.Items.SingleOrDefault(i => i.UserId == ActorSystemRefs.ActiveAccount));
				_viewModel.FriendsList = friends.Items;
			});
			Receive<FriendsUpdated>(Handle);
			Receive<ActorShutdown>(msg =>
			{
				// Sending PoisonPill to itself stops the actor only after the messages already
				// queued ahead of it are handled.
				Self.Tell(PoisonPill.Instance);
			});
			Receive<SwitchAccount>(Handle);
			Receive<GroupCreationResponse>(message =>
			{
				_viewModel.GroupCreationDetails = message;
				_viewModel.Response = message.Response;
			});
			Receive<UpdateGroupInfo>(message =>
			{
				_viewModel.Response = message.Response;
			});
			Receive<BroadcastAction>(message =>
			{
				// Only the Clear type resets Response to Success; every other broadcast type is
				// ignored here.
				if (message.Type == BroadcastActionType.Clear)
				{
					_viewModel.Response = Errors.Success;
				}
			});
		}
		private void Handle(FriendsViewActorCommands command)
		{
			switch (command)
			{
				case FriendsViewActorCommands.LoadStateData:
					IQueryable<Friend> friends = null;
					switch (_viewModel.SelectionMode)
					{
						case SelectionMode.Forward:
						case SelectionMode.GroupInvite:
						case SelectionMode.GroupRemove:
						case SelectionMode.ShareContentContact:
							// These modes keep every friend type, groups included, but drop the
							// own account and deleted groups, sorted by display name.
							friends = RealmDatabase.GetFriends(ActorSystemRefs.ActiveAccount)
								.Where(i => i.UserId != ActorSystemRefs.ActiveAccount && i.IsGroupDeleted == false)
								.OrderBy(x => x.DisplayName);
							friendList = friends.ToList();
							if (_viewModel.SelectionMode == SelectionMode.Forward)
							{
								/*
								 * First we check if the user has any recent activity.
								 * If there is activity, we grab all the users and add them to a new observable collection so we can test values.
								 */
								var recentActivity = RealmDatabase.GetRecenActivityItems(ActorSystemRefs.ActiveAccount);
								// When there is no recent activity, the recent section is empty and
								// all contacts are shown under "Other contacts".
								if (recentActivity.Count() > 0)
								{
									var recentFriends = new ObservableCollection<Friend>();
									var otherFriends = new ObservableCollection<Friend>(friends);
									// The support user is kept out of the "Other contacts"
									// section; SingleOrDefault throws if the id appears twice.
									var supportUser = otherFriends.Where(x => x.UserId == "landatrosupport").SingleOrDefault();
									if (supportUser != null)
									{
										otherFriends.Remove(supportUser);
									}
									foreach (var item in recentActivity)
									{
										// Each recent item is matched by user name. For example,
										// with friends A, B, C and the support user, and recent
										// activity for B and support, this gives Recent chats [B]
										// and Other contacts [A, C].
										var friend = RealmDatabase.GetFriend(item.UserName, ActorSystemRefs.ActiveAccount);
										if (!friend.IsGroupDeleted)
										{
											//leave out the support user
											if (friend.UserId != "landatrosupport")
											{
												recentFriends.Add(friend);
											}
											// Runs for the support user too, so a recent friend
											// never shows in both sections.
											otherFriends.Remove(friend);
										}

									}
									// The dictionary keys are the section titles the forward view
									// receives.
									var list = new Dictionary<string, ObservableCollection<Friend>>();
									list.Add("Recent chats", recentFriends);
									list.Add("Other contacts", otherFriends);
									_viewModel.ForwardFriendsList = list;
								}
								else
								{
									// With no recent activity, the support user is filtered here
									// instead and every other contact goes to "Other contacts".
									var otherFriends = new ObservableCollection<Friend>(friendList.Where(x => x.UserId != "landatrosupport"));
									var list = new Dictionary<string, ObservableCollection<Friend>>();
									list.Add("Recent chats", new ObservableCollection<Friend>());
									list.Add("Other contacts", otherFriends);
									_viewModel.ForwardFriendsList = list;
								}
							}
							else
							{
								_viewModel.FriendsList = new ObservableCollection<Friend>(friendList);
							}
							break;
						case SelectionMode.FriendSelection:
						case SelectionMode.Group:
						case SelectionMode.GroupMembers:
						case SelectionMode.GroupSwitch:
						case SelectionMode.StartSecureChat:
						case SelectionMode.StartVoipCall:
						case SelectionMode.GroupCall:
						case SelectionMode.Broadcast:
						case SelectionMode.AddGroupContacts:
							// Unlike the modes above, these keep only entries whose _friendType is
							// 0.
							friends = RealmDatabase.GetFriends(ActorSystemRefs.ActiveAccount)
								.Where(i => i.UserId != ActorSystemRefs.ActiveAccount && i._friendType == 0 && i.IsGroupDeleted == false)
								.OrderBy(x => x.DisplayName);
							friendList = friends.ToList();
							//we need to get rid of the "Support" user.
							var supportUser1 = friendList.Where(x => x.UserId == "landatrosupport").SingleOrDefault();
							if (supportUser1 != null)
							{
								friendList.Remove(supportUser1);
							}
							_viewModel.FriendsList = new ObservableCollection<Friend>(friendList);
							if (_viewModel.SelectionMode == SelectionMode.FriendSelection || _viewModel.SelectionMode == SelectionMode.AddGroupContacts)
							{
								// Only these two modes reapply the view model's existing selection
								// to the freshly built list.
								_viewModel.FilterSelectedFriends();
							}
							break;
						case SelectionMode.GroupApproval:
							// GroupApproval shows the members already held by the view model and
							// does not touch friendList, so a later filter works on the previous
							// load.
							_viewModel.FriendsList = _viewModel.GroupMembersList;
							break;
						default:
							break;
					}
					break;
				case FriendsViewActorCommands.SelectFriendOption:
					// Without a filter or a cached list there is nothing to filter, so the command
					// is dropped.
					if (_viewModel.FriendsFilter == null || friendList == null) return;
					switch (_viewModel.FriendsFilter)
					{
						case "Groups":
							// The "Groups" filter counts support groups and broadcasts as groups.
							var groups = friendList.Where(x => x.FriendType == FriendType.Group || x.FriendType == FriendType.SupportGroup || x.FriendType == FriendType.Broadcast).ToList();
							_viewModel.FriendsList = new ObservableCollection<Friend>(groups);
							break;
						case "Favorites":
							var favourites = friendList.Where(x => x.IsFavourite).ToList();
							_viewModel.FriendsList = new ObservableCollection<Friend>(favourites);
							break;
						case "People":
							_viewModel.FriendsList = new ObservableCollection<Friend>(friendList);
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Handles the update of the friends list when they've been changed on the server
		/// </summary>
		/// <param name="message">The message.</param>
		private void Handle(FriendsUpdated message)
		{
			//only udpate the list if it is not GroupApproval
			if (_viewModel.SelectionMode != SelectionMode.GroupApproval)
			{
				// Unlike LoadStateData, this refresh is unsorted and keeps the support user and
				// every friend type.
				var friends = RealmDatabase.GetFriends(ActorSystemRefs.ActiveAccount)
					.Where(i => i.UserId != ActorSystemRefs.ActiveAccount && i.IsGroupDeleted == false);
				_viewModel.FriendsList = new ObservableCollection<Friend>(friends.ToList());
			}
		}
		/// <summary>
		/// Handles the update of the friends list to configure the current user
		/// </summary>
		/// <param name="msg">The message.</param>
		private void Handle(SwitchAccount msg)
		{
			// Reloads for whatever account ActorSystemRefs.ActiveAccount names at this point,
			// whatever the SelectionMode, and leaves friendList unchanged.
			var friends = RealmDatabase.GetFriends(ActorSystemRefs.ActiveAccount)
					.Where(i => i.UserId != ActorSystemRefs.ActiveAccount && i.IsGroupDeleted == false);
			_viewModel.FriendsList = new ObservableCollection<Friend>(friends.ToList());
		}
	}
}
