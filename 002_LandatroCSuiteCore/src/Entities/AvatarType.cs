/*
 * Avatar presence in the Entities namespace: None is 0, Exist is 1.
 */
namespace Landatro.CSuite.Core.Entities
{
    public enum AvatarType
    {
        None,
        Exist

    }
}
