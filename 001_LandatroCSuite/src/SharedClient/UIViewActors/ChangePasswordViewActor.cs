/*
 * Akka receive actor that stores the change-password view model passed to its constructor; it
 * registers no Receive handlers, so any message delivered to it is treated as unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ChangePasswordViewActor : ReceiveActor
    {
        #region Backing Fields
        private readonly ChangePasswordViewModel _viewModel;
        #endregion

    

        public ChangePasswordViewActor(ChangePasswordViewModel viewModel)
        {
            _viewModel = viewModel;
         
        }

     



    }
}
