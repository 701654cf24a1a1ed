/*
 * Starts an image display actor bound to this view model on the synchronized dispatcher and
 * immediately tells it to load its state.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class ImageDisplayViewModel : BaseViewModel
    {
        public ImageDisplayViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new ImageDisplayViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(ImageDisplayViewActorCommands.LoadStateData);
        }
    }
}
