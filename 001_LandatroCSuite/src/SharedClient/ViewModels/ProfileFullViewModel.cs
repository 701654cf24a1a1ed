/*
 * Backs the full profile page. The constructor creates a ProfileFullViewActor on the synchronized
 * dispatcher and immediately tells it to load state. The upload command turns a file id into an
 * on-disk path under the active account's profile folder and passes the upload to the account
 * manager actor.
 */
using System.IO;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class ProfileFullViewModel : BaseViewModel
    {
        public ProfileFullViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() =>
                new ProfileFullViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            // Send a command to the actor to start it loading state data
            Actor.Tell(ProfileFullViewActorCommands.LoadStateData);
        }

        /// <summary>
        /// Handles viewModel operations for the profile upload.
        /// </summary>
        RelayCommand<string> profileUploadCommand;
        public RelayCommand<string> ProfileUploadCommand
        {
            get
            {
                // The command is built on first access and cached, so every binding shares one
                // instance.
                return profileUploadCommand ?? (profileUploadCommand = new RelayCommand<string>(fileID =>
                {
                    ExecuteProfileUploadCommand(fileID);
                }));
            }
        }

        /// <summary>
        /// Upload Profile.
        /// </summary>
        void ExecuteProfileUploadCommand(string fileID)
        {
            AccountSettings accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            // The stored record's FilePath is joined to the account's profile base path below,
            // while its RelativePath is passed on unchanged in the upload message.
            FileItem fileItem = RealmDatabase.GetFileItemFromFileId(ActorSystemRefs.ActiveAccount, fileID);
            var filePath = Path.Combine(accountSettings.ProfileBasePath, fileItem.FilePath);

            // Tell returns without waiting, so this command finishes before the account manager
            // starts the upload.
            ActorSystemRefs.AccountManager.Tell(new UploadFile(fileID, filePath, fileItem.RelativePath, FileItemType.Profile));
        }
    }
}
