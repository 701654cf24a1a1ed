/*
 * Declares plain enums of command names, one per actor name, with no explicit values and no flags
 * attribute, so each member's value is its zero-based position in the list. Wherever LoadStateData
 * appears it is the first member and so equals 0. The five enums without it (create account,
 * email, incoming, reset password, sign in) put another command at 0. The types are independent:
 * equal names or numbers in two enums do not make them interchangeable without a cast.
 */
namespace Landatro.CSuite.SharedClient.UIViewActors
{
    /// <summary>
    /// With a single member at 0, CreateAccount is also the default value of this type, so an unset
    /// field or array element of this type already reads as CreateAccount.
    /// </summary>
    public enum CreateAccountViewActorCommands
    {
        CreateAccount
    }

    public enum CropImageViewActorCommands
    {
        LoadStateData
    }

    /// <summary>
    /// SharesPathData is 1 here and also 1 in SignaturePadViewActorCommands and
    /// TakePhotoViewActorCommands, but each value belongs to its own type.
    /// </summary>
    public enum CustomCamViewActorCommands
    {
        LoadStateData,
        SharesPathData
    }
    
    public enum DashboardViewActorCommands
    {
        LoadStateData,
        DeleteAccount
    }

    /// <summary>
    /// Values run LoadStateData 0, DeleteDevice 1, GetDevices 2. Reordering them changes these
    /// numbers, so any number stored or sent for a member would then name another one.
    /// </summary>
    public enum DevicesInfoViewActorCommands
    {
        LoadStateData,
        DeleteDevice,
        GetDevices
    }

    public enum EmailViewActorCommands
    {
        GetTeams
    }
    
    public enum EventMessageViewActorCommands
    {
        LoadStateData
    }

    public enum FileFullViewActorCommands
    {
        LoadStateData,
        ForwardFile,
        DeleteFile,
        SendFileTrack
    }

    public enum FileItemViewActorCommands
    {
        LoadStateData,
        SendFileTrack
    }

    public enum FileSendConfirmationViewActorCommands
    {
        LoadStateData
    }

    public enum FileTrackViewActorCommands
    {
        LoadStateData,
        LoadFileTrackList
    }
    
    public enum FriendDetailViewActorCommands
    {
        LoadStateData
    }

    public enum FriendEditViewActorCommands
    {
        LoadStateData
    }

    public enum FriendsViewActorCommands
    {
        LoadStateData,
        StartConversation,
        SelectFriendOption
    }

    /// <summary>
    /// Twelve members numbered 0 to 11; for example DeleteGroup is 7 and EditGroupName is 11.
    /// Adding a member in the middle shifts every later value by one.
    /// </summary>
    public enum GroupInfoViewActorCommands
    {
        LoadStateData,
        AddGroupParticipants,
        KickGroupParticipant,
        MakeorRemoveAsAdmin,
        MessageParticipant,
        CallParticipant,
        LeaveFromGroup,
        DeleteGroup,
        DeleteBroadcast,
        RemoveBroadcastMember,
        UpdateGroupProfile,
        EditGroupName
    }

    public enum GroupMessageStatusViewActorCommands
    {
        LoadStateData,
        LoadGroupDeliveredStatus
    }

    public enum ImageDisplayViewActorCommands
    {
        LoadStateData
    }

    public enum InCallViewActorCommands
    {
        LoadStateData
    }

    public enum IncomingViewActorCommands
    {
        Incall
    }

    public enum InviteUserViewActorCommands
    {
        LoadStateData
    }

    public enum InvitedUsersViewActorCommands
    {
        LoadStateData
    }

    public enum LocationViewActorCommands
    {
        LoadStateData,
        SendLocationMessage
    }

    public enum MessageViewActorCommands
    {
        LoadStateData
    }

    public enum MessageViewModelFactoryActorCommands
    {
        LoadStateData
    }

    /// <summary>
    /// Eight members, from LoadStateData at 0 through UnlockNote at 6 and LockNote at 7.
    /// </summary>
    public enum NotesViewActorCommands
    {
        LoadStateData,
        AddNote,
        OpenNewNote,
        OpenExistingNote,
        UpdateNote,
        DeleteNote,
        UnlockNote,
        LockNote
    }

    public enum NotificationEventActorCommands
    {
        LoadStateData
    }

    public enum NotificationHandlerActorCommands
    {
        LoadStateData
    }

    public enum NotificationsAndSoundsViewActorCommands
    {
        LoadStateData
    }

    public enum NotificationsForCallingViewActorCommands
    {
        LoadStateData
    }

    public enum NotificationsForMessagesViewActorCommands
    {
        LoadStateData
    }

    /// <summary>
    /// The trailing comma is allowed in C# and adds no member, so LoadStateData at 0 is the only
    /// value.
    /// </summary>
    public enum PasscodeViewActorCommands
    {
        LoadStateData,
    }

    public enum PinViewActorCommands
    {
        LoadStateData,
        SubmitEnabled
    }

    public enum ProfileFullViewActorCommands
    {
        LoadStateData
    }

    public enum ProfilePageViewmActorCommands
    {
        LoadStateData
    }

    public enum RecentsViewActorCommands
    {
        LoadStateData,
        StartConversation
    }

    public enum ResetPasswordViewActorCommands
    {
        SetPassword
    }

    public enum RingToneListViewActorCommands
    {
        LoadStateData
    }

    public enum SecurityPrivacyViewActorCommands
    {
        LoadStateData
    }

    /// <summary>
    /// Nine members: WipeData is 6 and SwitchProtocolMode, the last, is 8.
    /// </summary>
    public enum SettingsViewActorCommands
    {
        LoadStateData,
        ShowDevices,
        SecurityAndPrivacy,
        DeleteShredmessagesdata,
        UpdateUserStatus,
        DeleteUserStatus,
        WipeData,
        UpdateProfileStatus,
        SwitchProtocolMode
    }

    public enum SharesGenerationViewActorCommands
    {
        LoadStateData,
        GenerateSharesCommand,
        JoinSharesCommand
    }

    public enum ShredModeViewActorCommands
    {
        LoadStateData
    }

    public enum SignInViewActorCommands
    {
        SignIn
    }

    public enum SignaturePadViewActorCommands
    {
        LoadStateData,
        SharesPathData
    }
    
    public enum SmsOtpViewActorCommands
    {
        LoadStateData
    }

    /// <summary>
    /// After LoadStateData 0 and SharesPathData 1, OpenCam is 2 and GotoSignatureState is 3.
    /// </summary>
    public enum TakePhotoViewActorCommands
    {
        LoadStateData,
        SharesPathData,
        OpenCam,
        GotoSignatureState
    }

    public enum TeamsViewActorCommands
    {
        LoadStateData,
        SelectTeam
    }

    /// <summary>
    /// As with the passcode enum, the trailing comma adds nothing, leaving LoadStateData alone at
    /// 0.
    /// </summary>
    public enum TestConnectivityViewActorCommands
    {
        LoadStateData,
    }

    public enum UserPresenceStatusViewActorCommands
    {
        LoadStateData
    }

    public enum UserStatusViewActorCommands
    {
        LoadStateData
    }

    /// <summary>
    /// Four members numbered 0 to 3: SelectedTextState 1, BackButtonState 2 and
    /// BackButtonLongClickState 3.
    /// </summary>
    public enum ValidatePinViewActorCommands
    {
        LoadStateData,
        SelectedTextState,
        BackButtonState,
        BackButtonLongClickState
    }
}
