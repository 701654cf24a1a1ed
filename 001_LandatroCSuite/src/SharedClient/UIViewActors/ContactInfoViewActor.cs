/*
 * Akka receive actor that stores the contact-info view model and calls Ready from its constructor;
 * Ready registers no Receive handlers, so messages go unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ContactInfoViewActor : ReceiveActor
    {
        private readonly ContactInfoViewModel _viewModel;

        public ContactInfoViewActor(ContactInfoViewModel viewModel)
        {
            _viewModel = viewModel;
            // A ReceiveActor's handlers must be set up while it is being constructed, which is why
            // Ready is called here rather than later.
            Ready();
        }

        private void Ready()
        {
           

        }

        
    }
}
