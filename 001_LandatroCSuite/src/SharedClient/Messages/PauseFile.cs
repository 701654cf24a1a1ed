namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Pauses the running upload.
    /// </summary>
    public class PauseFile
    {
    }
}
