/*
 * Backs the in-call screen: the constructor creates an InCallViewActor on the synchronized
 * dispatcher and immediately asks it to load state, and the actor receives call events from the
 * VoIP call manager only between OnAppearing and OnDisappearing.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Utility;
using GalaSoft.MvvmLight.Views;
using Landatro.CSuite.SharedClient.UIViewActors;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class InCallViewModel : BaseViewModel
    {
        public InCallViewModel()
        {
            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new InCallViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(InCallViewActorCommands.LoadStateData);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            ActorSystemRefs.VoipCallManagerActor.Tell(new SubscribeToCalls(Actor));
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            ActorSystemRefs.VoipCallManagerActor.Tell(new UnsubscribeFromCalls(Actor));
        }

    }
}
