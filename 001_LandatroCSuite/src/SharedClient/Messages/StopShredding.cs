namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Stops a running shredding at the next batch.
    /// </summary>
    public class StopShredding
    {
    }
}
