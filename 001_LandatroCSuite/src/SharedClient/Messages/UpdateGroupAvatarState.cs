namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// A group picture was set or removed; FilePath is "Group-profile-" followed by the group id.
    /// </summary>
    public class UpdateGroupAvatarState
    {
        public string FilePath { get; private set; }

        public bool IsAvatar { get; private set; }

        public UpdateGroupAvatarState(string filePath, bool isAvatar)
        {
            FilePath = filePath;
            IsAvatar = isAvatar;
        }
    }
}
