/*
 * A data-free request; senders can share the single static Instance.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class GetAllLocalFolders
    {
        public static GetAllLocalFolders Instance = new GetAllLocalFolders();
    }
}
