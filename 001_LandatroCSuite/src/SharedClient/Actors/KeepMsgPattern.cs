using Landatro.CSuite.Core.Requests;

namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// The message kinds that carry a stored file, as their MessageType values.
    /// </summary>
    public enum KeepMsgPattern
    {
        Document = (int)MessageType.Document,
        Image = (int)MessageType.Image,
        Video = (int)MessageType.Video,
        Audio = (int)MessageType.Audio
    }
}
