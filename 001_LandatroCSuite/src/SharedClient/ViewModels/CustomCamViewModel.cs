/*
 * Camera screen view model. Construction creates a CustomCamViewActor on the synchronized
 * dispatcher and immediately asks it to load state data. The share-generation command hands a
 * captured path to SharesGenerationPage through the navigation service.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class CustomCamViewModel : BaseViewModel
    {
        public CustomCamViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props.Create(() => new CustomCamViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));

            Actor.Tell(CustomCamViewActorCommands.LoadStateData);

        }

        public string _sharesPathData;

        private RelayCommand<string> goToShareGenerationCommand;
        public RelayCommand<string> GoToShareGenerationCommand
        {

            get
            {
                return goToShareGenerationCommand
                    ?? (goToShareGenerationCommand = new RelayCommand<string>((sharesPath) => { ExecuteGoToShareGenerationCommand(sharesPath); }));
            }

        }
        private void ExecuteGoToShareGenerationCommand(string sharesPath)
        {

            // Re-entry guard: a second invocation while busy does nothing.
            if (IsBusy)
            {
                // Already using the navigation service.
                return;

            }

            using (BusyContext())
            {

                try
                {

                    // A null or empty path skips navigation. Any exception thrown inside the try
                    // block is discarded by the empty catch.
                    if (!string.IsNullOrEmpty(sharesPath))
                    {
                        IsBusy = true;
                        _sharesPathData = sharesPath;

                        // The path is first stored in the public _sharesPathData field and then
                        // passed as the only navigation parameter.
                        ActorSystemRefs.Navigation.NavigateTo("SharesGenerationPage", new object[] { _sharesPathData }, NavigationType.None);
                    }


                    return;
                }
                catch (Exception) { }
            }
        }

    }
}
