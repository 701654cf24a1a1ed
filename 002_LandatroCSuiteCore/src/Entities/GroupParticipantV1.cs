namespace Landatro.CSuite.Core.Entities
{
    /// <summary>
    /// One member of a group in a FriendV1 group entry.
    /// </summary>
    public class GroupParticipantV1
    {
        public string PariticipantId { get; set; }

        public bool IsAdmin { get; set; }
    }
}
