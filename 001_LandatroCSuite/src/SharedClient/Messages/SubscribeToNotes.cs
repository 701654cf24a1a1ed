using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Class to handle SubscribeToNotes actions
    /// </summary>
    public class SubscribeToNotes
    {
        /// <summary>
        /// Gets subscriber
        /// </summary>
        public IActorRef Subscriber { get; }

        /// <summary>
        /// Subscribing registers this actor to receive NotesUpdated messages for later changes.
        /// </summary>
        public SubscribeToNotes(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
}
