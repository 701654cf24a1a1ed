using System.IO;
using Android.Graphics;
using Landatro.CSuite.SharedClient;

namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// Thumbnails of downloaded pictures, for profile pictures and picture messages.
    /// </summary>
    public class LocalStorage : IFileLocalStorage
    {
        private const int ThumbnailSize = 100;

        /// <summary>
        /// The picture shrunk to fit 100 x 100, as JPEG bytes; null when the file is not a
        /// picture.
        /// </summary>
        public byte[] GenerateThumbNail(string filePath)
        {
            var thumbnail = Util.GetScaledBitmapImage(filePath, ThumbnailSize, ThumbnailSize);
            if (thumbnail == null)
            {
                return null;
            }
            using (var stream = new MemoryStream())
            {
                thumbnail.Compress(Bitmap.CompressFormat.Jpeg, 80, stream);
                return stream.ToArray();
            }
        }
    }
}
