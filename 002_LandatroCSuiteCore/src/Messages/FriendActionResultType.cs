/*
 * Outcomes of adding, updating or removing a friend, numbered 0 to 5.
 */
namespace Landatro.CSuite.Core.Messages
{
    public enum FriendActionResultType
    {
        AddFriendSuccessful,

        AddFriendFailed,

        UpdateFriendSuccessful,

        UpdateFriendFailed,

        RemoveFriendSuccessful,

        RemoveFriendFailed,

        /// <summary>
        /// Each alias reuses a code above, so Success is 0 and DeleteFriendFailedWithException is
        /// 5.
        /// </summary>
        Success = AddFriendSuccessful,

        AddFriendFailedError = AddFriendFailed,

        UpdateFriendSuccess = UpdateFriendSuccessful,

        UpdateFriendFailedWithException = UpdateFriendFailed,

        DeleteFriendSuccess = RemoveFriendSuccessful,

        DeleteFriendFailedWithException = RemoveFriendFailed
    }
}
