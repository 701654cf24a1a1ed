namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// The JSON a file message carries as its text: the blob name in the cloud and the original
    /// file's name, size and extension.
    /// </summary>
    public class FileMessageInfo
    {
        public string CloudName { get; set; }

        public string FileName { get; set; }

        public int Size { get; set; }

        public string Extension { get; set; }
    }
}
