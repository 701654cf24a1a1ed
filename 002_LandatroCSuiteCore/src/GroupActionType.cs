/*
 * Group actions numbered 0 to 10 in declaration order.
 */
namespace Landatro.CSuite.Core
{
    public enum GroupActionType
    {
        AddParticipant,

        DeleteParticipant,

        MakeAdmin,

        RemoveAsAdmin,

        LeaveGroup,

        EditGroup,

        DeleteGroup,

        Create,

        Decline,

        AudioConference,

        VideoConference,

        /// <summary>
        /// Add and Added equal AddParticipant (0), Leave equals LeaveGroup (4) and Deleted equals
        /// DeleteGroup (6).
        /// </summary>
        Add = AddParticipant,

        Added = AddParticipant,

        Leave = LeaveGroup,

        Deleted = DeleteGroup
    }
}
