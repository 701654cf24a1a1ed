/*
 * Modes for choosing contacts, numbered 0 to 25 in declaration order, followed by aliases.
 */
namespace Landatro.CSuite.Core
{
    public enum SelectionMode
    {
        None,

        Broadcast,

        Group,

        Forward,

        ConferenceCall,

        GroupCall,

        NewChat,

        NewCall,

        AddParticipant,

        New,

        SendData,

        ViewFriend,

        FriendSelection,

        GroupApproval,

        GroupInvite,

        GroupMembers,

        GroupRemove,

        GroupSwitch,

        CreateBroadcast,

        StartSecureChat,

        GroupAudioCall,

        VideoChatInitiation,

        ShareContentContact,

        ExistingFriends,

        PrivateGroup,

        PublicGroup,

        BroadCast = Broadcast,

        SingleOrMultipleConfirm = StartSecureChat,

        /// <summary>
        /// An alias may name a later alias, because C# resolves the chain. MultipleConfirm goes
        /// through CreateGroup to Group (2), and MultipleWithConference goes through StartVoipCall
        /// to NewCall (7).
        /// </summary>
        MultipleConfirm = CreateGroup,

        MultipleWithConference = StartVoipCall,

        ConferenceConfirm = GroupCall,

        ForwardMessage = Forward,

        Chat = NewChat,

        StartChat = NewChat,

        OneToOneCall = NewCall,

        StartVoiceCall = NewCall,

        StartVoipCall = NewCall,

        CreateGroup = Group,

        GroupChat = Group,

        AddGroupContacts = AddParticipant,

        P2GroupCall = GroupCall,

        ConferenceCallInGroup = ConferenceCall
    }
}
