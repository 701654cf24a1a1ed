/*
 * Hands over the IActorRef of a UI actor; the reference is fixed at construction.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class SetUIActorRef
    {
        public IActorRef Actor { get; private set; }
        public SetUIActorRef(IActorRef actorRef)
        {
            Actor = actorRef;
        }
    }
}
