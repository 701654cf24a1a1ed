/*
 * Profile picture ids for a user or a group, plus an avatar flag.
 */
namespace Landatro.CSuite.Core.Entities
{
    public class ProfilePicInfo
    {
        public string UserProilePictureId { get; set; }
        public string GroupIdProilePictureId { get; set; }
        public bool IsAvatar { get; set; }
    }
}
