using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// A signed-in user and the actor that takes that user's storage requests.
    /// </summary>
    public class AccountContext
    {
        /// <summary>
        /// Key of this context in SharedUtils.UserContexts.
        /// </summary>
        public string Id { get; set; }

        public string UserId { get; set; }

        public IActorRef AccountDispatcher { get; set; }
    }
}
