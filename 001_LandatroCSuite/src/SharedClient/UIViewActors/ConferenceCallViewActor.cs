/*
 * Akka receive actor that holds the conference-call view model it is constructed with and
 * registers no Receive handlers, leaving incoming messages unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ConferenceCallViewActor : ReceiveActor
    {
        #region Backing Fields
        private readonly ConferenceCallViewModel _viewModel;
        #endregion

      
        public ConferenceCallViewActor(ConferenceCallViewModel viewModel)
        {
            _viewModel = viewModel;
         
        }

        
    }
}
