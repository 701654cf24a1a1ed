/*
 * Holds the group, the new name and the sending user and device for a rename.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Renames the group GroupId.
    /// </summary>
    public class EditGroupNameRequest : BaseRequest
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public string SenderUserId { get; set; }
        public string SenderDeviceId { get; set; }
    }
}
