namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Which group change a GroupStorageRequest carries; it names the type of its ArgsObject.
    /// </summary>
    public enum GroupStorageRequestType
    {
        UpdateGroupName,
        AddRealTimeGroupParticipant,
        EditGroupActionNotificationMessage,
        RemoveRealTimeGroupParticipant,
        KickParticipants,
        MakeOrRemoveAsGroupAdmin,
        RemoveGroupResult,
        MemberRoleNotificationsResponse,
        TurnOnGroupsNotificationsResponse,
        TurnOffGroupsNotificationsResponse,
        UpdateGroupAvatarState
    }
}
