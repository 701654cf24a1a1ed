/*
 * Whether an avatar is present: None is 0 and the default, Exists is 1.
 */
namespace Landatro.CSuite.Core
{
    public enum AvatarType
    {
        None,

        Exists
    }
}
