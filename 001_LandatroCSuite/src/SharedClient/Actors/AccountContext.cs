using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// A signed-in user and the actor that takes that user's storage requests.
    /// </summary>
    public class AccountContext
    {
        public string UserId { get; set; }

        public IActorRef AccountDispatcher { get; set; }
    }
}
