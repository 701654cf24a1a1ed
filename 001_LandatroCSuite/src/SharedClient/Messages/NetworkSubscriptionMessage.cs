/*
 * Subscribe and unsubscribe requests, each carrying the actor reference to add or remove as a
 * listener. They come in pairs for files, all friends, a single friend and messages. The
 * single-friend pair also carries a Friend string alongside the actor. Every value is fixed in the
 * constructor and exposed through a get-only property.
 */
using Akka.Actor;

namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// IActorRef is the Akka.NET handle of the actor that wants file notifications; the message
    /// holds no other data.
    /// </summary>
    public class SubscribeToFiles
    {
        public IActorRef Subscriber { get; }
        public SubscribeToFiles(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class UnsubscribeFromFiles
    {
        public IActorRef Subscriber { get; }
        public UnsubscribeFromFiles(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class SubscribeToFriends
    {
        public IActorRef Subscriber { get; }
        public SubscribeToFriends(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class UnsubscribeFromFriends
    {
        public IActorRef Subscriber { get; }
        public UnsubscribeFromFriends(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    /// <summary>
    /// Pairs with UnsubscribeFromFriend, which carries the same two values: the subscriber actor
    /// and the friend string.
    /// </summary>
    public class SubscribeToFriend
    {
        public IActorRef Subscriber { get; }
        public string Friend { get; }
        public SubscribeToFriend(IActorRef subscriber, string friend)
        {
            Subscriber = subscriber;
            Friend = friend;
        }
    }
    public class UnsubscribeFromFriend
    {
        public IActorRef Subscriber { get; }
        public string Friend { get; }
        public UnsubscribeFromFriend(IActorRef subscriber, string friend)
        {
            Subscriber = subscriber;
            Friend = friend;
        }
    }
    public class SubscribeToMessages
    {
        public IActorRef Subscriber { get; }
        public SubscribeToMessages(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    public class UnsubscribeFromMessages
    {
        public IActorRef Subscriber { get; }
        public UnsubscribeFromMessages(IActorRef subscriber)
        {
            Subscriber = subscriber;
        }
    }
    
}
