/*
 * Kinds of contact, numbered 0 to 27 in declaration order.
 */
namespace Landatro.CSuite.Core
{
    public enum FriendType
    {
        Friend,

        Broadcast,

        LocalGroup,

        Bot,

        Subscription,

        RemoteGroup,

        /// <summary>
        /// None is 6, not 0. An unset FriendType is therefore Friend.
        /// </summary>
        None,

        Default,

        Self,

        Owner,

        Account,

        Support,

        SupportGroup,

        SystemGroup,

        PublicGroup,

        DynamicGroup,

        BroadcastCast,

        Device,

        CSuite,

        FutureForce,

        SMS,

        Severa,

        Favorite,

        Recents,

        Missed,

        Pool,

        Registered,

        Unregistered,

        /// <summary>
        /// All five of these aliases equal Friend (0).
        /// </summary>
        User = Friend,

        Single = Friend,

        Individual = Friend,

        Person = Friend,

        Contact = Friend,

        /// <summary>
        /// Group and PrivateGroup equal RemoteGroup (5), not LocalGroup.
        /// </summary>
        Group = RemoteGroup,

        PrivateGroup = RemoteGroup
    }
}
