using System.IO;
using System.Threading.Tasks;
using Landatro.CSuite.SharedClient;

namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// The pictures of share generation, all kept in the shares folder under fixed names.
    /// </summary>
    public class ImageManipulationService : IImageManipulationService
    {
        /// <summary>
        /// The seed picture is shrunk to fit this square before it is split into shares.
        /// </summary>
        private const int SeedSize = 200;

        /// <summary>
        /// In the order GetSharesPath gives them.
        /// </summary>
        public static readonly string[] ShareFileNames = { "GrayScale.png", "Share1.png", "Share2.png", "HalfTone.png", "Resized.png", "Joined.png" };

        /// <summary>
        /// Writes the picture shrunk to fit 200 x 200 beside it, as Resized.png, and returns
        /// that file's path.
        /// </summary>
        public Task<string> ReduceSize(string imagePath)
        {
            return Task.Run(() =>
            {
                var resizedPath = Path.Combine(Path.GetDirectoryName(imagePath), ShareFileNames[4]);
                Util.SaveBitmapToFile(Util.GetScaledBitmapImage(imagePath, SeedSize, SeedSize), resizedPath);
                return resizedPath;
            });
        }

        /// <summary>
        /// The grayscale picture, share 1, share 2, the halftone, the shrunk seed and the two
        /// shares joined again, in that order.
        /// </summary>
        public string[] GetSharesPath(string sharesDir)
        {
            var paths = new string[ShareFileNames.Length];
            for (int i = 0; i < paths.Length; i++)
            {
                paths[i] = Path.Combine(sharesDir, ShareFileNames[i]);
            }
            return paths;
        }
    }
}
