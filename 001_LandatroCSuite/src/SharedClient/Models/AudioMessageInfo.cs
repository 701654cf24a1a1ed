namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// The JSON an audio message carries; audio has no thumbnail.
    /// </summary>
    public class AudioMessageInfo : FileMessageInfo
    {
    }
}
