/*
 * Loads the per-member delivery status of one group message for the active account from the local
 * database and splits it into seen and not-yet-seen lists on the view model. Both the
 * LoadGroupDeliveredStatus command and an UpdateMessageSeenStatusInfo message run the same
 * LoadStatus, so every refresh rebuilds the lists from scratch.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class GroupMessageStatusViewActor : ReceiveActor
    {
        private readonly GroupMessageStatusViewModel _viewModel;

        public GroupMessageStatusViewActor(GroupMessageStatusViewModel viewModel)
        {
            _viewModel = viewModel;
            Ready();
        }

        private void Ready()
        {
            Receive<GroupMessageStatusViewActorCommands>(command =>
            {
                switch (command)
                {
                    case GroupMessageStatusViewActorCommands.LoadGroupDeliveredStatus:
                        LoadStatus();
                        break;
                }
            });

            // Any seen-status update triggers a full reload rather than patching a single entry.
            Receive<UpdateMessageSeenStatusInfo>(command =>
            {
                LoadStatus();
            });
        }

        public void LoadStatus()
        {

            var roomItems = RealmDatabase.GetGroupDeliveredStatus(ActorSystemRefs.ActiveAccount, _viewModel._messageToken);

            var seen = new List<GroupSeenInfo>();
            var delivered = new List<GroupSeenInfo>();
            var all = new List<GroupSeenInfo>();

            if (roomItems != null)
            {
                // This dictionary groups items by the text of their status, and it is rebuilt only
                // when the query returns data; on null, the earlier dictionary and keys stay as
                // they were.
                _viewModel.indexedTableItems = new Dictionary<string, List<GroupSeenInfo>>();

                // Sorting by status means items are visited group by group, so each list and
                // dictionary entry fills in status order.
                foreach (var item in roomItems.OrderBy(X => X.MessageDelivereStatus))
                {
                    all.Add(item);
                    // Only Seen counts as seen; every other status value goes into the delivered
                    // list.
                    if (item.MessageDelivereStatus == MessageStatus.Seen)
                    {
                        seen.Add(item);
                    }
                    else
                    {
                        delivered.Add(item);
                    }


                    if (_viewModel.indexedTableItems.ContainsKey(item.MessageDelivereStatus.ToString()))
                    {
                        _viewModel.indexedTableItems[item.MessageDelivereStatus.ToString()].Add(item);
                    }
                    else
                    {
                        _viewModel.indexedTableItems.Add(item.MessageDelivereStatus.ToString(), new List<GroupSeenInfo>() { item });
                    }

                }

                _viewModel.keys =
                    _viewModel.indexedTableItems.Keys.ToArray();
            }


            // The old collections are emptied before they are replaced, so anything still holding
            // them sees them cleared.
            _viewModel.GroupSeenList.Clear();
            _viewModel.GroupDeliverdList.Clear();
            _viewModel.GroupSeenList = new ObservableCollection<GroupSeenInfo>(seen);
            _viewModel.GroupDeliverdList = new ObservableCollection<GroupSeenInfo>(delivered);

        }
    }
}
