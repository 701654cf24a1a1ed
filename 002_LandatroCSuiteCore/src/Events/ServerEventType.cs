/*
 * Server event kinds starting at 1, so the default value 0 has no name.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum ServerEventType
    {
        UserDeviceAdded=1,

        UserDeviceRemoved,
        
        UserAccountInfo,

        VoiceCallLog,

        UserStatusMessage,

        SetAvatar,

        RemoveAvatar,

        UserPresence,

        DeleteMessageForEveryOne,

        /// <summary>
        /// Each alias reuses a code above: SaveAccountInformation is 3, UserLivePresence is 8,
        /// DownloadProfile is 6, DeleteProfile is 7 and DeleteMessageForAll is 9.
        /// </summary>
        SaveAccountInformation = UserAccountInfo,

        UserLivePresence = UserPresence,

        DownloadProfile = SetAvatar,

        DeleteProfile = RemoveAvatar,

        DeleteMessageForAll = DeleteMessageForEveryOne
    }
}
