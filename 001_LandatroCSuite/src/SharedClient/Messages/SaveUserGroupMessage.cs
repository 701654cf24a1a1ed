namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Asks the sender to store a group; answered with SaveUserGroupResult.
    /// </summary>
    public class SaveUserGroupMessage
    {
    }
}
