using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Class to handle UnSubscribeFromNotes actions
    /// </summary>
    public class UnsubscribeFromNotes
    {
        /// <summary>
        /// Gets subscriber
        /// </summary>
        public IActorRef Subscriber { get; }

        /// <summary>
        /// Passes the same actor reference that was used in SubscribeToNotes to stop its updates.
        /// </summary>
        public UnsubscribeFromNotes(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
