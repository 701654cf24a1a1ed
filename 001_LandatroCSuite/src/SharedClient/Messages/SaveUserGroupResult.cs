namespace Landatro.CSuite.SharedClient.Messages
{
    using Landatro.CSuite.SharedClient.Models;

    /// <summary>
    /// Reply to SaveUserGroupMessage: the group, which is then saved offline as well.
    /// </summary>
    public class SaveUserGroupResult
    {
        public Friend Group { get; private set; }

        public SaveUserGroupResult(Friend group)
        {
            Group = group;
        }
    }
}
