namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Kinds of contacts.
    /// </summary>
    public enum FriendType
    {
        Friend,

        Broadcast,

        LocalGroup,

        Bot,

        Subscription,

        RemoteGroup,
    }
}
