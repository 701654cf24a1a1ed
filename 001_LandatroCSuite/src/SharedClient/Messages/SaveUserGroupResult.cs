namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Reply to SaveUserGroupMessage; a non-null result is saved offline as well.
    /// </summary>
    public class SaveUserGroupResult
    {
    }
}
