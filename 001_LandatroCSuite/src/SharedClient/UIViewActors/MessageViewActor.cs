/*
 * Holds the message view model and registers no handlers, so any message sent to it goes
 * unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class MessageViewActor : ReceiveActor
    {
        private readonly MessageViewModel _viewModel;
        public MessageViewActor(MessageViewModel viewModel)
        {
            _viewModel = viewModel;

        }

    
    
    }


    
       
   



}
