/*
 * Outcome codes for adding, removing, saving and deleting accounts, numbered 0 to 14 in
 * declaration order with no aliases, so AddSuccess and Added are distinct values.
 */
namespace Landatro.CSuite.Core
{
    public enum AccountsUpdateStatus
    {
        AddSuccess,

        AddFailed,

        RemoveSuccess,

        RemoveFailed,

        TimedOut,

        Added,

        Created,

        Delete,

        Removed,

        Failed,

        NotFound,

        AccountSaveSuccess,

        AccountSaveFailedWithException,

        AccountDeleteSuccess,

        AccountDeleteFailedWithException
    }
}
