/*
 * Kinds of events received while missed, numbered 0 to 8 in declaration order.
 */
namespace ESS.ServerClient.Core.Events
{
    public enum MissedEventType
    {
        IncomingMessage,

        DeliveryNotification,

        SeenNotification,

        IncomingServerEvent,

        IncomingFriendsPage,

        IncomingFriendsInfoPage,

        GroupChangedNotification,

        IncomingAdminEvent,

        IncomingMessageTrackEvent,

        /// <summary>
        /// Each alias reuses one of the names above, so Message is 0 and MessageTrackEvent is 8.
        /// DeliveryNotification and SeenNotification have no alias.
        /// </summary>
        Message = IncomingMessage,

        ServerEvent = IncomingServerEvent,

        GetFriendsPage = IncomingFriendsPage,

        GetFriendInfoPage = IncomingFriendsInfoPage,

        GroupEvent = GroupChangedNotification,

        AdminEvent = IncomingAdminEvent,

        MessageTrackEvent = IncomingMessageTrackEvent
    }
}
