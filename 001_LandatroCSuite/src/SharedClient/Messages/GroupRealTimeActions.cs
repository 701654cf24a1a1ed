namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Kinds of group change made while the user is online, carried as their int.
    /// </summary>
    public enum GroupRealTimeActions
    {
        MakeAdmin,
        RemoveAdmin,
        LeaveGroup,
        KickParticipants
    }
}
