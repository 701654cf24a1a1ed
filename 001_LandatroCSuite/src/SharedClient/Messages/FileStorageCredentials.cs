/*
 * An empty class that declares no members of its own.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class FileStorageCredentials
    {
    }
}
