/*
 * Creates a view actor bound to this view model on the synchronized dispatcher and sends it a
 * load-state command. All further state handling is left to that actor.
 */
namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Akka.Actor;
    using Landatro.CSuite.SharedClient.Messages;
    using Landatro.CSuite.SharedClient.UIViewActors;
    using GalaSoft.MvvmLight.Command;

    public class TestConnectivityViewModel : BaseViewModel
    {
        public TestConnectivityViewModel()
        {
            this.Actor = ActorSystemRefs.System.ActorOf(Akka.Actor.Props
                .Create(() => new TestConnectivityViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            this.Actor.Tell(TestConnectivityViewActorCommands.LoadStateData);
        }
    }
}
