/*
 * Client request event kinds, numbered 0 to 16 in declaration order.
 */
namespace Landatro.CSuite.Core.Requests
{
    public enum ClientEventType
    {
        None = 0,

        DeviceRemove,

        SetAvatar,

        RemoveAvatar,

        LastSeenTime,

        AppBackGround,

        AppForeGround,

        /// <summary>
        /// This member takes 7, so DeleteMessageForEveryOne becomes 8 here, while in the Events
        /// enum of the same name it is 7.
        /// </summary>
        UserStatusMessage,

        DeleteMessageForEveryOne,

        UpdateAvatar,

        AvatarChange,

        StatusChange,

        ChangedDisplayName,

        UserFineTuning,

        AccountStateChanging,

        AccountStateChanged,

        Error,

        CreateAvatar = SetAvatar,

        DeleteAvtar = RemoveAvatar,

        LastSeenChange = LastSeenTime,

        CreateCustomUserStatus = UserStatusMessage,

        DeleteMessageTrackForAll = DeleteMessageForEveryOne
    }
}
