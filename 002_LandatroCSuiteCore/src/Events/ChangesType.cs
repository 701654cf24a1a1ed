/*
 * Group change notifications, numbered 0 to 11 in declaration order.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum ChangesType
    {
        NewGroupAdded,

        ParticipantsAdded,

        ParticipantsLeft,

        NewName,

        NewAvatar,

        MakeAsAdmin,

        RemovedGroup,

        EditGroupName,

        Remove,

        Update,

        /// <summary>
        /// New_Admin (10) is a separate value from MakeAsAdmin (5), and EditGroupName (7) is
        /// separate from NewName (3).
        /// </summary>
        New_Admin,

        GroupAvatarRemoved,

        CreateGroup = NewGroupAdded,

        Add = ParticipantsAdded,

        AddParticipant = ParticipantsAdded,

        Joined = ParticipantsAdded,

        LeftGroup = ParticipantsLeft,

        LeaveParticipant = ParticipantsLeft,

        Exited = ParticipantsLeft,

        KickParticipant = Remove,

        /// <summary>
        /// Removed aliases Remove (8), the participant kick. Delete and GroupRemoved alias
        /// RemovedGroup (6), the whole-group removal.
        /// </summary>
        Removed = Remove,

        GroupParticipantsUpdated = Update,

        NameUpdated = NewName,

        GroupAvatarUpdated = NewAvatar,

        Make_As_Admin = MakeAsAdmin,

        Delete = RemovedGroup,

        GroupRemoved = RemovedGroup
    }
}
