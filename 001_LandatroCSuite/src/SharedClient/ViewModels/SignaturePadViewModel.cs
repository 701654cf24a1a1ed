/*
 * Signature pad screen. Construction creates a SignaturePadViewActor and asks it to load state
 * data. The save command stores the given path and opens SharesGenerationPage with it.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class SignaturePadViewModel : BaseViewModel
    {
        public string _sharesPathData;
        public SignaturePadViewModel()
        {
            _sharesPathData = string.Empty; 
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create(() => new SignaturePadViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            Actor.Tell(SignaturePadViewActorCommands.LoadStateData);
        }


        private RelayCommand<string> saveSignCommand;


        public RelayCommand<string> SaveSignatureCommand
        {

            get
            {
                return saveSignCommand
                    ?? (saveSignCommand = new RelayCommand<string>((sharesPath) => { ExecuteSaveSignatureCommand(sharesPath); }));
            }

        }
        private void ExecuteSaveSignatureCommand(string sharesPath)
        {

            if (IsBusy)
            {
                // Already using the navigation service.
                return;
            }


            // IsBusy is not assigned inside this block; only the BusyContext disposable wraps the
            // navigation.
            using (BusyContext())
            {
                try
                {
                    // A null or empty path does nothing, and any exception thrown inside the try
                    // block is caught and discarded.
                    if (!string.IsNullOrEmpty(sharesPath))
                    {
                        _sharesPathData = sharesPath;
                        ActorSystemRefs.Navigation.NavigateTo("SharesGenerationPage", new object[] { _sharesPathData }, NavigationType.None);
                    }
                    return;
                }
                catch (Exception) { }
            }
        }
    }
}
