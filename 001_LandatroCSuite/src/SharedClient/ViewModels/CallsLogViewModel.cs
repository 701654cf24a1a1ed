/*
 * Backs the call history list. The constructor creates a CallsLogViewActor bound to this view
 * model, and each command stores any state the actor needs and then sends it a message. Selecting
 * an entry stores it in the selection field and tells the actor SelectedCallInfo, and deleting
 * sends the actor a list of cloned log entries. OnAppearing subscribes the actor to voice call log
 * updates and requests a load, and OnDisappearing unsubscribes it, so the actor only follows
 * changes while the page is shown.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Helpers;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.Core;
using Realms;
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class CallsLogViewModel : BaseViewModel
    {
        private ObservableCollection<VoiceCallLog> callsList;
        public ObservableCollection<VoiceCallLog> CallsList
        {
            get { return callsList; }
            set
            {
                Set(() => CallsList, ref callsList, value);
            }
        }

        public CallsLogViewModel()
        {
            // Starts empty so bindings see a collection before the actor's first load arrives.
            callsList = new ObservableCollection<VoiceCallLog>();
            // The actor holds this instance and runs on the synchronized dispatcher, so its
            // updates to CallsList happen on the context the view model was created on.
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new CallsLogViewActor(this))
                .WithDispatcher("akka.actor.synchronized-dispatcher"));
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

        private RelayCommand<VoiceCallLog> selectedVoiceCallLogCommand;
        public RelayCommand<VoiceCallLog> SelectedVoiceCallLogCommand
        {
            get
            {
                // Created on first read and reused after that.
                return selectedVoiceCallLogCommand ??
                    (selectedVoiceCallLogCommand = new RelayCommand<VoiceCallLog>(
                    (VoiceCallLog calllog) => { ExecuteSelectedVoiceCallLogCommand(calllog); }));
            }
        }
        public void ExecuteSelectedVoiceCallLogCommand(VoiceCallLog calllog)
        {
            // Writes the field directly, so no PropertyChanged is raised for SelectedLogItem. The
            // value is in place before SelectedCallInfo is queued.
            selectedLogItem = calllog;
            Actor.Tell(CallsLogViewActorCommands.SelectedCallInfo);
        }

        private RelayCommand<List<VoiceCallLog>> deleteCallLogCommand;

        public RelayCommand<List<VoiceCallLog>> DeleteCallLogCommand
        {
            get
            {
                return deleteCallLogCommand ??
                    (deleteCallLogCommand = new RelayCommand<List<VoiceCallLog>>(
                    (List<VoiceCallLog> deleteCallLogs) => { ExecutedeleteCallLogsCommand(deleteCallLogs); }));
            }
        }
        private void ExecutedeleteCallLogsCommand(List<VoiceCallLog> deleteCallLogs)
        {
            // A null list sends nothing, while an empty list still sends an empty list to the
            // actor.
            if (deleteCallLogs != null)
            {
                var list = new List<VoiceCallLog>();
                foreach (var item in deleteCallLogs)
                {
                    // Each entry is cloned, so the actor gets its own objects rather than the ones
                    // bound in the view.
                    list.Add(item.Clone());
                }
                Actor.Tell(list);
            }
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
            // Opens the profile page without passing the path argument.
            ActorSystemRefs.Navigation.NavigateTo("ProfileFullPage");
        }

        public override void OnAppearing()
        {
            // The subscription is sent before the load request, so changes after the load are also
            // delivered.
            ActorSystemRefs.AccountManager.Tell(new SubscribeToVoiceCallLog(Actor));
            Actor.Tell(CallsLogViewActorCommands.LoadStateData);
            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            // Stops voice call log updates to the actor while the page is hidden.
            ActorSystemRefs.AccountManager.Tell(new UnsubscribeFromVoiceCallLog(Actor));
            base.OnDisappearing();
        }
    }
}
