/*
 * Actor that keeps a CallsLogViewModel's call list at one entry per receiver. LoadStateData
 * rebuilds the list from the database, VoiceCallLogUpdated replaces or appends one entry, and a
 * List<VoiceCallLog> message removes entries from the view and asks AccountManager to delete them.
 * SelectedCallInfo opens CallInfoPage with the selected item as its argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class CallsLogViewActor : ReceiveActor
    {
        private readonly CallsLogViewModel _viewModel;

        public CallsLogViewActor(CallsLogViewModel viewModel)
        {
            this._viewModel = viewModel;
            Ready();
        }

        private void Ready()
        {
            Receive<CallsLogViewActorCommands>((command) =>
            {
                switch (command)
                {
                    case CallsLogViewActorCommands.LoadStateData:
                        var callsLogItems = RealmDatabase.GetVoiceCallLogItems(ActorSystemRefs.ActiveAccount);
                        // Groups calls by ReciverId and keeps each group's entry with the latest
                        // CallCreatedTime. For example, receiver A with calls at times 1 and 2
                        // plus receiver B with one call gives two entries: A's call at time 2 and
                        // B's call. Groups keep the order of their first appearance.
                        var myVoiceCalls = callsLogItems.ToList().GroupBy(item => item.ReciverId, grp => grp).Select(grp => grp.OrderByDescending(item => item.CallCreatedTime).First());
                        _viewModel.CallsList = new System.Collections.ObjectModel.ObservableCollection<VoiceCallLog>(myVoiceCalls.ToList());
                        break;

                    case CallsLogViewActorCommands.SelectedCallInfo:
                        ActorSystemRefs.Navigation.NavigateTo("CallInfoPage", new object[] { _viewModel.SelectedLogItem }, NavigationType.None);
                        break;
                }
            });

            Receive<VoiceCallLogUpdated>(message =>
            {
                // The stored entry is found by sender and Sid; if the database lacks it, the list
                // stays unchanged.
                var item = ActorSystemRefs.DbIO.GetInstance(ActorSystemRefs.ActiveAccount).All<VoiceCallLog>().FirstOrDefault(x => x.SenderId == message.UserName && x.VoiceCallSid == message.Sid);
                if (item == null)
                {
                    return;
                }
                // Matching is by Sid, then by ReciverId. An already listed call is replaced at its current index
                // so its position holds, and an unlisted one is appended at the end.
                var chatItem = _viewModel.CallsList.FirstOrDefault(x => x.VoiceCallSid == message.Sid)
                    ?? _viewModel.CallsList.FirstOrDefault(x => x.ReciverId == item.ReciverId);
                if (chatItem == null)
                {
                    _viewModel.CallsList.Add(item);
                }
                else
                {
                    var index = _viewModel.CallsList.IndexOf(chatItem);
                    _viewModel.CallsList[index] = item;
                }
            });

            Receive<List<VoiceCallLog>>(message =>
            {
                // Entries are matched by VoiceCallSid, and entries not shown in the list are
                // skipped.
                foreach (var msg in message)
                {
                    var item = _viewModel.CallsList.FirstOrDefault(x => x.VoiceCallSid == msg.VoiceCallSid);
                    if (item != null)
                    {
                        _viewModel.CallsList.Remove(item);
                    }
                }
                // The delete request carries the full received list, including calls that were not
                // shown.
                ActorSystemRefs.AccountManager.Tell(new DeleteCallLogs(message));
            });
        }
    }
}
