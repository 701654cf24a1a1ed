/*
 * Enums for friend, broadcast and note actions, send errors, network and platform kinds, and
 * acknowledgement types.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public enum FriendActionType
    {
        Add,
        Update,
        Delete,
        Favourite
    }

    public enum BroadcastActionType
    {
        Add,
        Remove,
        DeleteBroadcast,
        Clear
    }

    public enum NoteActionType
    {
        None,
        Add,
        Update,
        Remove,
        UnlockNote,
        LockNote
    }

    public enum MessageError
    {
        NetworkFailure,
        NoDevices,
        Unkown
    }

    public enum NetworkType
    {
        EDGE,
        UMTS,
        LTE,
        WiFi,
        Ethernet
    }

    public enum Platform
    {
        Android,
        iOS,
        Windows,
        Desktop
    }

    public enum AckType
    {
        Normal,
        AdminEvent,
        BroadCast,
        /// <summary>
        /// A friends page pushed for this account (as Normal) or from the admin history (as
        /// AdminEvent).
        /// </summary>
        Self = Normal,
        /// <summary>
        /// History shares value 1 with AdminEvent and Self shares 0 with Normal, so each pair
        /// compares equal and one switch cannot carry case labels for both names of a value.
        /// </summary>
        History = AdminEvent
    }
}
