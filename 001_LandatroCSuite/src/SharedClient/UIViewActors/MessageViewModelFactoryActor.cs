/*
 * Has no state and registers no handlers, so every message it receives goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
  public  class MessageViewModelFactoryActor : ReceiveActor
    {
        public MessageViewModelFactoryActor()
        {




        }




    }
}
