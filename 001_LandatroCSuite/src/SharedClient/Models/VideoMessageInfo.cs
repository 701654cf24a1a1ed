namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// The JSON a video message carries: the file fields plus a thumbnail and the resolution as
    /// "width,height".
    /// </summary>
    public class VideoMessageInfo : FileMessageInfo
    {
        public byte[] Thumbnail { get; set; }

        public string Resolution { get; set; }
    }
}
