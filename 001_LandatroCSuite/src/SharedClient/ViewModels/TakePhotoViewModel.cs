/*
 * Backs a photo screen with three commands: one opens the signature page, one opens the custom
 * camera page, and one stores a shares path and tells a TakePhotoViewActor, created with this view
 * model, the SharesPathData command. The message carries no path, so _sharesPathData must be
 * written before the Tell.
 */
using Landatro.CSuite.SharedClient.Services;
using GalaSoft.MvvmLight.Command;
using System.IO;
using Landatro.CSuite.SharedClient.UIViewActors;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class TakePhotoViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only by ExecuteTakePhotoCommand, just before it tells the actor SharesPathData; it
        /// starts empty.
        /// </summary>
        public string _sharesPathData;

        public TakePhotoViewModel()
        {
            _sharesPathData = string.Empty;
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new TakePhotoViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
        }

        RelayCommand takeSignatureCommand;
        public RelayCommand TakeSignatureCommand
        {
            get
            {
                return takeSignatureCommand ??
                    (takeSignatureCommand =
                        new RelayCommand(() => ExecuteTakeSignatureCommand()));
            }
        }

        void ExecuteTakeSignatureCommand()
        {
            using (BusyContext())
            {
                IsBusy = true;
                // Navigation uses a fixed page key and passes no parameters.
                ActorSystemRefs.Navigation.NavigateTo("SignaturePage");
            }
        }
        RelayCommand customCamCommand;
        public RelayCommand CustomCamCommand
        {
            get
            {
                return customCamCommand ??
                    (customCamCommand =
                        new RelayCommand(() => ExecutecustomCamCommand()));
            }
        }

        void ExecutecustomCamCommand()
        {
            ActorSystemRefs.Navigation.NavigateTo("CustomCamPage");
        }

        RelayCommand<string> takePictureCommand;
        public RelayCommand<string> TakePhotoCommand
        {
            get
            {
                return takePictureCommand ??
                    (takePictureCommand =
                        new RelayCommand<string>((sharesPath) => ExecuteTakePhotoCommand(sharesPath)));
            }
        }

        void ExecuteTakePhotoCommand(string sharesPath)
        {
            // A call made while IsBusy is true returns at once, so it neither overwrites
            // _sharesPathData nor sends another message.
            if (IsBusy)
            {
                return;
            }

            using (BusyContext())
            {
                // A null or empty path does nothing: the busy flag is not set and no message is
                // sent.
                if (!string.IsNullOrEmpty(sharesPath))
                {
                    IsBusy = true;

                    _sharesPathData = sharesPath;
                    Actor.Tell(TakePhotoViewActorCommands.SharesPathData);
                }
            }
        }
    }
}
