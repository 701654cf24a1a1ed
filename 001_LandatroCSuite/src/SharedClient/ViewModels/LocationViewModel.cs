/*
 * Lets the user send a location from a conversation. It starts its own actor on the synchronized
 * dispatcher, tells it to load state, and forwards each send to the parent conversation's
 * SendMessageCommand.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class LocationViewModel : BaseViewModel
    {
        ConversationViewModel _parentViewModel;
        public ConversationViewModel ParentViewModel
        {
            get => _parentViewModel;
            set
            {
                Set(() => ParentViewModel, ref _parentViewModel, value);
            }
        }

        RelayCommand<int> sendLocationCommand;

        public LocationViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new LocationViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(LocationViewActorCommands.LoadStateData);
        }

        /// <summary>
        /// Gets the SendLocation Command.
        /// </summary>
        public RelayCommand<int> SendLocationCommand
        {
            get
            {
                return sendLocationCommand
                    ?? (sendLocationCommand = new RelayCommand<int>(evaporateTime =>
                    {
                        ExecuteSendLocationCommand(evaporateTime);
                    }));
            }
        }

        /// <summary>
        /// ParentViewModel must be assigned before this runs, or dereferencing it throws a
        /// NullReferenceException. The evaporate time is passed unchanged as the parent command's
        /// parameter.
        /// </summary>
        private void ExecuteSendLocationCommand(int evaporateTime)
        {
            ParentViewModel.SendMessageCommand.Execute(evaporateTime);
        }
    }
}
