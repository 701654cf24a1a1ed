/*
 * Holds the user statuses for the active account. The constructor starts a view actor and asks it
 * to load state. The command replaces the collection with the default statuses read from the
 * database.
 */
namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Akka.Actor;
    using Landatro.CSuite.SharedClient.Helpers;
    using Landatro.CSuite.SharedClient.Models;
    using Landatro.CSuite.SharedClient.UIViewActors;
    using GalaSoft.MvvmLight.Command;
    using System.Collections.ObjectModel;

    public class UserStatusViewModel : BaseViewModel
    {
        public ObservableCollection<UserStatus> UserStatuses { get; set; }

        private RelayCommand getAllUserStatusItemsCommand;

        public UserStatusViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props
             .Create(() => new UserStatusViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(UserStatusViewActorCommands.LoadStateData);
            UserStatuses = new ObservableCollection<UserStatus>();
        }

        // Commands 
        public RelayCommand GetAllUserStatusItemsCommand
        {
            get
            {
                return getAllUserStatusItemsCommand ?? (getAllUserStatusItemsCommand = new RelayCommand(() =>
                {
                    ExecuteGetAllUserStatusItemsCommand();
                }));
            }
        }

        private void ExecuteGetAllUserStatusItemsCommand()
        {
            // This replaces the whole collection rather than filling the one made in the
            // constructor. The auto-property setter raises no change notification.
            UserStatuses = RealmDatabase.GetUserDefaultStauses(ActorSystemRefs.ActiveAccount);
        }
    }
}
