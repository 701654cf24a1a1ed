/*
 * Answers duration, size and video resolution questions about a local media file. Duration and
 * resolution each open a fresh Android MediaPlayer through Prepare, read one value and release it,
 * so no player outlives a call. Size is handed to the shared helper.
 */
using Android.Media;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services;

namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// What the media player can tell about a recorded or picked file.
    /// </summary>
    public class FileInfo : IFileInfo
    {
        /// <summary>
        /// In milliseconds.
        /// </summary>
        public int GetMediaFileDuration(string filePath)
        {
            var player = Prepare(filePath);
            var duration = player.Duration;
            player.Release();
            return duration;
        }

        public int GetFileSize(string filePath)
        {
            return SharedClient.Helpers.SharedUtils.GetFileSize(filePath);
        }

        public Resolution GetVideoResolution(string filePath)
        {
            var player = Prepare(filePath);
            var resolution = new Resolution { Width = player.VideoWidth, Height = player.VideoHeight };
            player.Release();
            return resolution;
        }

        /// <summary>
        /// Prepare loads the file synchronously, so the returned player already knows its duration
        /// and video size. The caller owns the player and must release it.
        /// </summary>
        private static MediaPlayer Prepare(string filePath)
        {
            var player = new MediaPlayer();
            player.SetDataSource(filePath);
            player.Prepare();
            return player;
        }
    }
}
