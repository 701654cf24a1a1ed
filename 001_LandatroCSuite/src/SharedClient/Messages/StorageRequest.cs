namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Base of the storage requests that are handed to the account's dispatcher.
    /// </summary>
    public class StorageRequest
    {
    }
}
