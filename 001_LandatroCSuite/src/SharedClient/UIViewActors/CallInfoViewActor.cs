/*
 * Actor that fills a CallInfoViewModel with the voice call log entries for the receiver of the
 * view model's SelectedLogItem. LoadStateData replaces the list from the Realm database, and
 * VoiceCallLogUpdated puts a newly stored matching call at the top. Both handlers read
 * SelectedLogItem, so it must be set before either message arrives.
 */
using System.Linq;
using System.Collections.ObjectModel;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class CallInfoViewActor : ReceiveActor
    {
        private readonly CallInfoViewModel _viewModel;

        public CallInfoViewActor(CallInfoViewModel viewModel)
        {
            this._viewModel = viewModel;
            Ready();
        }

        private void Ready()
        {
            Receive<CallInfoViewActorCommands>((command) =>
            {
                switch (command)
                {
                    case CallInfoViewActorCommands.LoadStateData:
                        // Replaces the whole collection rather than editing it, so bindings see a
                        // new list.
                        var items = RealmDatabase.GetSelectedVoiceCallLogItems(ActorSystemRefs.ActiveAccount, _viewModel.SelectedLogItem.ReciverId);
                        _viewModel.CallInfoList = new ObservableCollection<VoiceCallLog>(items.ToList());
                        break;
                }
            });

            Receive<VoiceCallLogUpdated>(message =>
            {
                var item = ActorSystemRefs.DbIO.GetInstance(ActorSystemRefs.ActiveAccount).All<VoiceCallLog>().FirstOrDefault(x => x.SenderId == message.UserName && x.VoiceCallSid == message.Sid);
                // SingleOrDefault throws if the list holds two entries with the same sender and
                // Sid.
                var selectedVoiceCall = _viewModel.CallInfoList.Where(x => x.SenderId == message.UserName && x.VoiceCallSid == message.Sid).SingleOrDefault();

                // The item is inserted only when the database has the call, the list lacks it, and
                // it belongs to the selected receiver.
                if (item != null && selectedVoiceCall == null && item.ReciverId == _viewModel.SelectedLogItem.ReciverId)
                {
                    _viewModel.CallInfoList.Insert(0, item);
                }
            });


        }
    }
}
