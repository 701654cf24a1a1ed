namespace Landatro.CSuite.SharedClient.Messages
{
    using System.Collections.Generic;

    /// <summary>
    /// A group change was saved locally; FriendIds are the users it concerned.
    /// </summary>
    public class LocalSaveCompleted
    {
        public List<string> FriendIds { get; set; }
    }
}
