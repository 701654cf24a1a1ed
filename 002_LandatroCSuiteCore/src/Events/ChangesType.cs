namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// Kinds of group change.
    /// </summary>
    public enum ChangesType
    {
        NewGroupAdded,

        ParticipantsAdded,

        ParticipantsLeft,

        NewName,

        NewAvatar,

        MakeAsAdmin,

        RemovedGroup,

        EditGroupName
    }
}
