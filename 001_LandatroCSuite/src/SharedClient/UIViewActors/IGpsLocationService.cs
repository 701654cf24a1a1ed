/*
 * Command enums for view actors: each screen gets its own enum, most with only LoadStateData, and
 * the conversation screen lists its message, file, draft and status commands.
 */
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public enum AudioMessageViewActorCommands
    {
        LoadStateData
    }

    public enum CallHistoryViewActorCommands
    {
        LoadStateData
    }

    public enum CallInfoViewActorCommands
    {
        LoadStateData
    }

    public enum CallsLogViewActorCommands
    {
        LoadStateData,
        SelectedCallInfo
    }

    public enum ChangePasswordViewActorCommands
    {
        LoadStateData
    }

    public enum ConferenceCallViewActorCommands
    {
        LoadStateData
    }

    public enum ContactInfoViewActorCommands
    {
        LoadStateData
    }

    /// <summary>
    /// Values follow declaration order, from LoadGroupMembers at 0 to RemoveDirtyMessages at 19, so
    /// inserting or reordering members changes the numbers of those after.
    /// </summary>
    public enum ConversationViewActorCommands
    {
        LoadGroupMembers,
        LoadMessages,
        SendMessage,
        FileSendConfirm,
        SendImageMessage,
        SendVideoMessage,
        SendAudioMessage,
        SendFileMessage,
        SendLocationMessage,
        SendContactMessage,
        OpenFileFullView,
        SaveDraftMessage,
        RemoveDraftMessage,
        GroupMesageStatus,
        SendFileTrack,
        UpdateFavouriteStatus,
        SendEvaporateTime,
        SendLastSeenTime,
        SendTypingMessage,
        RemoveDirtyMessages
    }
}
